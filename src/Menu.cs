/*
 * Persistent menu singleton that tracks the current and previous MenuPage and broadcasts page
 * changes through setMenu. It shows or hides partsList when Game reports a map change, and sets
 * UIRoot height when Game reports an aspect ratio. It also handles Escape, picks the intro or main
 * page from a stored flag, and passes the chosen story region to the Mission manager. Awake
 * subscribes to Game events, and OnDestroy removes those subscriptions.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Menu : MonoBehaviour{
	//Menu Manager Singleton
	private static Menu manager;
	public GameMap gameMap;
	public delegate void SetMenu(MenuPage mp);
	public static event SetMenu setMenu;
	public GameObject currentBackButton;

	//MenuPages
	public MenuPage prevPage;
	public MenuPage currPage;

	//Misc Fields and Variables
	public EngkantosInfoController trainingController;
	public int storyRegion = -1;
	public GameObject[] effects;

	public delegate void RestartOnMainMenu();
	public static event RestartOnMainMenu restartOnMainMenu;
     public List<GameObject> partsList = new List<GameObject>();
	/// <summary>
	/// Lazily returns the scene's Menu, or else instantiates the MenuManager prefab from Resources.
	/// </summary>
	public static Menu Manager{
		get{
				if(manager == null){
					manager = FindObjectOfType(typeof(Menu)) as Menu;

					if(manager == null){
					manager = ((GameObject)Instantiate(Resources.Load("System/MenuManager", typeof(GameObject)))).GetComponent<Menu>();
					manager.gameObject.name = "MenuManager";
					}
				}

				return manager;
			}
	}

    /// <summary>
    /// Called through Game.currentGameMap. The parts are shown only when the broadcast map is this
    /// menu's own gameMap, and hidden for any other map.
    /// </summary>
    public void currentGameMap(GameMap gm) {
        if (gm != gameMap)
            DeactivateParts();
        else
            ActivateParts();
    }

		public void ActivateParts(){
        for ( int i = 0 ; i < partsList.Count ; i ++){
					partsList[i].SetActive(true);
				}
		}

		public void DeactivateParts(){
			for ( int i = 0 ; i < partsList.Count ; i ++){
				partsList[i].SetActive(false);
       }
		}

	//Menu Manager Functions
	public void Awake(){
		DontDestroyOnLoad(gameObject);
		if (manager == null) {
			manager = this;
		}
		// Effects start hidden and are shown again by LoadingScreen.
		ShowEffects(false);
        Game.currentGameMap += currentGameMap;
        Game.updateAspectRatio += updateAspectRatio;
        // This runs after the handlers are subscribed, so any aspect ratio it reports already
        // reaches updateAspectRatio.
        Game.Manager.CheckAspectRatio();
	}

    public void updateAspectRatio(int i) {
        GetComponent<UIRoot>().manualHeight = i;
    }

    public void OnDestroy() {
        Game.currentGameMap -= currentGameMap;
        Game.updateAspectRatio -= updateAspectRatio;
    }

	public void Update(){
	
		// On the main page, Escape quits the application. In every case, an active back button
		// also receives OnClick.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(currPage == MenuPage.main){
				Application.Quit();
			}
			if (currentBackButton != null && currentBackButton.activeSelf == true) {
				currentBackButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// The int is cast straight to MenuPage, so ChangePage(2) sets currPage to (MenuPage)2 and
	/// keeps the old page in prevPage. Game is told this menu's map before listeners hear of the
	/// new page.
	/// </summary>
	public void ChangePage(int i){
        Game.Manager.UpdateGameMap(gameMap);
		prevPage = currPage;

		currPage = (MenuPage)i;

		if(setMenu != null){
			setMenu(currPage);
		}
	}

	public void LoadingScreen(){
		ShowEffects (true);
			if(restartOnMainMenu != null){
				restartOnMainMenu();
			}

        // On the first run the flag is stored as 0, so page 10 is shown and the flag becomes 1.
        // Later runs go to page 1.
        if (SecurePrefs.HasKey("IntroIsDone") == false)
            SecurePrefs.SetInt("IntroIsDone", 0);

        if (SecurePrefs.GetInt("IntroIsDone") == 1) {
            ChangePage(1);
        } else {
            ChangePage(10);
            SecurePrefs.SetInt("IntroIsDone", 1);
        }
    }
	
	public void LoadStoryRegion(int i){

        storyRegion = i;
        ChangePage(2);

        // Only 0, 1 and 2 map to a region. Any other value leaves the region unchanged, but the
        // map is still loaded.
        switch (i) {
            case 0:
                Mission.Manager.SetRegion("luzon");
                break;
            case 1:
                Mission.Manager.SetRegion("visayas");
                break;
            case 2:
                Mission.Manager.SetRegion("mindanao");
                break;
        }

        Mission.Manager.LoadMap();
	}
	
	public void LoadSavedTraining(int i, TrainingContent tc, DateTime s, DateTime e){
		trainingController.LoadSavedTraining (i, tc, s, e);
	}

	public void ShowEffects(bool boo){
		for(int i=0;i< effects.Length;i++){
			effects[i].SetActive(boo);
		}
	}
}
