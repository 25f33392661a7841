/*
 * A sub-menu panel that stays subscribed to Mission.setSubMenu from Awake until it is destroyed,
 * so it keeps hearing the event while inactive. It activates itself and claims the back button
 * only when its page is chosen.
 */
using UnityEngine;
 

public class SubMenu : Identity {
	public SubMenuPage subMenuPage;
	public int index;
	public GameObject backButton;
	
	public void Awake(){
		RegisterThis();
	}
	
	public void OnDestroy(){
		UnregisterThis();
	}
	
	public virtual void RegisterThis (){
		Mission.setSubMenu += setSubMenu;
	}
	
	public virtual void UnregisterThis (){
		Mission.setSubMenu -= setSubMenu;
	}
	
	//setsubmenu checks for specific menu to display
	public virtual void setSubMenu(SubMenuPage smp){
		if(smp == subMenuPage){
			gameObject.SetActive(true);
			if(backButton != null){
				Menu.Manager.currentBackButton = backButton;
			}
		}else{
			gameObject.SetActive(false);
		}
	}
}
