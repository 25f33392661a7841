using UnityEngine;

/// <summary>
/// Base of the menu pages. It listens to Menu.setMenu from Awake to OnDestroy, since pages
/// deactivate themselves and must still hear the page changes.
/// </summary>
public class AdditionalMenu : MonoBehaviour {
	public MenuPage menuPage;

	public void Awake(){
		Menu.setMenu += setMenu;
	}

	public void OnDestroy(){
		Menu.setMenu -= setMenu;
	}

	public virtual void setMenu(MenuPage mp){
	}
}
