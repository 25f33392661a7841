/*
 * A menu panel that calls the overridable ResetGroup hook on every enable and disable and, on
 * setMenu, runs MenuPageMatch, which hands its back button to Menu.Manager, or MenuPageNotMatch.
 * MenuPageExceptions pairs a menu page with its actions for serialization.
 */
using UnityEngine;

public class AddMenuController : AdditionalMenu {
	public GameObject backButton;
	
	public virtual void OnEnable(){
		ResetGroup();
	}
	
	public virtual void OnDisable(){
		ResetGroup();
	}
	
	public virtual void ResetGroup(){
	}
	
	public override void setMenu(MenuPage mp) {
		if(mp != menuPage){
			MenuPageNotMatch();
		}else{
			MenuPageMatch();
		}
	}
	
	public virtual void MenuPageNotMatch(){}
	
	public virtual void MenuPageMatch(){
		if(backButton != null){
			Menu.Manager.currentBackButton = backButton;
		}
	}
}

[System.Serializable]
public class MenuPageExceptions{
	public MenuPage  menuPage;
	public MenuPageActions  menuPageActions;
}
