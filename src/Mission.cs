/*
 * Holds the mission tables for three regions and drives the mission-select flow. SetRegion copies
 * saved per-mission statuses into the chosen region's sheet, and LoadMap shows the map and
 * refreshes the buttons. StageSelected records the chosen mission, and SaveRegionProgress marks it
 * cleared, unlocks the next group and writes the statuses back as a comma-separated string.
 * missionSheet, regionIndex, regionPrefix and selectedMission are shared state, so SetRegion must
 * run before any call that indexes missionSheet, and StageSelected must run before the reward
 * getters or the battle setup. One instance lives across scene loads and is reached through
 * Manager; the context-menu methods edit or export sheet data in the editor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Mission : MonoBehaviour 
{
	/// <summary>
	/// Static slot returned by Manager; filled by Awake on the first instance or by the lazy
	/// lookup.
	/// </summary>
	private static Mission manager;
	public bool isReady = false;
	public GameMap gameMap;
	/// <summary>
	/// Sheet for the region currently loaded; it refers to one of the three region arrays below, so
	/// status changes made through it land in that region's array.
	/// </summary>
	public MissionSheet[] missionSheet;
	
	public MissionSheet[] luzonSheet;
	public MissionSheet[] visayasSheet;
	public MissionSheet[] mindanaoSheet;
	
	/// <summary>
	/// Per-mission status codes read from save data for the current region, in mission order.
	/// </summary>
	int[] regionProgress;
	/// <summary>
	/// Region key given to SetRegion, reused as the save key by SaveRegionProgress.
	/// </summary>
	string regionPrefix;
	/// <summary>
	/// 0, 1 or 2 for the three regions; compared against the stored arc progress when a boss is
	/// cleared.
	/// </summary>
	public int regionIndex;
	
	public delegate void SetSubMenu(SubMenuPage smp);
	/// <summary>
	/// Raised by LoadMap with the region's sub-menu page.
	/// </summary>
	public static event SetSubMenu setSubMenu;
	public SubMenuPage prevSubPage;
	public SubMenuPage currSubPage;
	
	public delegate void UpdateMissionButton(int id, StageStatus stageStatus);
	/// <summary>
	/// Raised once per mission with a 1-based id, so mission index 0 maps to button 1.
	/// </summary>
	public static event UpdateMissionButton updateMissionButton;
	
	/// <summary>
	/// Objects shown only while this manager's gameMap is the active map; see currentGameMap.
	/// </summary>
	public List<GameObject> partsList = new List<GameObject>();
	
	/// <summary>
	/// Index into missionSheet of the last mission matched by StageSelected; reused by saving, the
	/// reward getters and the battle setup.
	/// </summary>
	public int selectedMission = 0;
	public float aiDifficulty = 0;
	public bool ignoreModelSize = false;
	public MissionPopupController missionPopup;
	public BattleSelectionController battleSelectController;
	public string selectedStage;
	
	/// <summary>
	/// Set to the selected stage's title when the mission has dialogue, otherwise to the literal
	/// "none".
	/// </summary>
	public string dialogueTrigger;
	private static Dictionary<string, int> ev;
	
	/// <summary>
	/// Lazy accessor: it finds an existing Mission in the scene and, only if there is none,
	/// instantiates the MissionManager prefab from Resources and renames it.
	/// </summary>
	public static Mission Manager
    {
        get
        {
            if (manager == null)
            {
                manager = (Mission)FindObjectOfType(typeof(Mission));

                if (manager == null)
                {
                    manager = ((GameObject)Instantiate(Resources.Load("System/MissionManager", typeof(GameObject)))).GetComponent<Mission>();		
					manager.gameObject.name = "MissionManager";
				}
            }

			return manager;
		}
	}
		
	/// <summary>
	/// Handler for Game.currentGameMap: the parts are enabled only when the new map equals this
	/// manager's gameMap, and disabled for any other map, including null.
	/// </summary>
	public void currentGameMap(GameMap gm)
	{
		if(gm != gameMap)
		{
			DeactivateParts();
		}
		else
		{
			ActivateParts();
		}
	}
		
	public void ActivateParts()
	{
		for(int i = 0; i < partsList.Count; i++)
		{
			partsList[i].SetActive(true);
		}
	}
		
	public void DeactivateParts()
	{
		for(int i = 0; i < partsList.Count; i++)
		{
			partsList[i].SetActive(false);
		}
	}
		
    /// <summary>
    /// Only the first instance claims the static slot; a later duplicate, from a scene loaded
    /// again, is destroyed before it subscribes to Game events.
    /// </summary>
    public void Awake()
    {
        // Marked persistent before the duplicate check, so the instance that keeps the static slot
        // survives scene changes.
        DontDestroyOnLoad(gameObject);

        if (manager == null)
        {
            manager = this;
		}
		else if (manager != this)
		{
			Destroy(gameObject);
			return;
		}
		
        // The aspect ratio check runs after subscribing, so any value it raises through
        // updateAspectRatio reaches this instance.
        Game.currentGameMap += currentGameMap;
		Game.updateAspectRatio += updateAspectRatio;
		Game.Manager.CheckAspectRatio();
    }
	
	public void updateAspectRatio (int i)
	{
		// Copies the received height into the UIRoot component on this object.
		GetComponent<UIRoot>().manualHeight = i;	
	}
	
	public void OnDestroy()
	{
        // Unsubscribing stops the static Game events from holding a reference to a destroyed
        // manager.
        Game.currentGameMap -= currentGameMap;
		Game.updateAspectRatio -= updateAspectRatio;
	}
	
	//LOADING PROGRESS FROM SAVE DATA
	public void SetRegion(string region)
	{	
		battleSelectController.ResetBattlePopup();
		
		// Loaded before the switch; each code is cast to StageStatus below and applied to the
		// sheet entry at the same index.
		regionProgress = SaveData.Manager.LoadRegionProgress(region);
		
		// An unmatched region name leaves missionSheet, regionIndex and currSubPage as they were,
		// while regionPrefix still takes the new name.
		switch(region)
		{
		case "luzon":
			missionSheet = luzonSheet;
			regionIndex = 0;
			currSubPage = SubMenuPage.luzon;
			break;
		case "visayas":
			missionSheet = visayasSheet;
			regionIndex = 1;
			currSubPage = SubMenuPage.visayas;
			break;
		case "mindanao":
			missionSheet = mindanaoSheet;
			regionIndex = 2;
			currSubPage = SubMenuPage.mindanao;
			break;
		}
		
		regionPrefix = region;
		
		// Statuses are written into the shared sheet objects, so they stay in the region array
		// until the next load or save.
		for(int i = 0; i < regionProgress.Length; i++)
		{		
			missionSheet[i].status = (StageStatus)regionProgress[i];
		}
	}
	
	//CHANGES THE MISSION STATUS THEN SAVES
	public void SaveRegionProgress()
	{			
		// Only a current main mission, a current boss or an unlocked side mission changes here;
		// any other status, such as one already completed, is left as it is, and the sheet is
		// still saved.
		switch(missionSheet[selectedMission].status)
		{
		case StageStatus.maincurrent://current
			missionSheet[selectedMission].status = StageStatus.maincompleted;
			break;
		case StageStatus.bosscurrent://current
			missionSheet[selectedMission].status = StageStatus.bosscompleted;
			
			//update the arc current based on the progress
			if(regionIndex >= SecurePrefs.GetInt("ArcProgress"))
			{
				SecurePrefs.SetInt("ArcProgress", regionIndex+1);
			}
			break;
		case StageStatus.sideunlocked://unlocked
			missionSheet[selectedMission].status = StageStatus.sidecompleted;
			break;
		}
		
		// The group after the cleared mission's group; a mission in group 2 gives 3.
		int groupNext = missionSheet[selectedMission].groupUnlocked + 1;
		
		//used that group unlock system if main mission is cleared
		if(missionSheet[selectedMission].status == StageStatus.maincompleted)
		{
			for(int i = 0; i < missionSheet.Length; i++)
			{
				if(groupNext == missionSheet[i].groupUnlocked)
				{
					// Each locked mission in the next group moves to its playable state by kind:
					// main becomes current, side becomes unlocked and boss becomes current.
					// Missions in any other state keep it.
					switch(missionSheet[i].status)
					{
					case StageStatus.mainlocked:
						missionSheet[i].status = StageStatus.maincurrent;
						break;
					case StageStatus.sidelocked:
						missionSheet[i].status = StageStatus.sideunlocked;
						break;
					case StageStatus.bosslocked:
						missionSheet[i].status = StageStatus.bosscurrent;
						break;
					}
				}
			}
		}
		
		Debug.Log("selectedMission " + selectedMission + " missionStatus " + missionSheet[selectedMission].status);
		
		// Every status is written as its integer value in mission order, comma-separated with no
		// trailing comma, so three missions give three numbers with two commas. This is the same
		// order SetRegion applies loaded codes in.
		string editRegionProgress = string.Empty;
		
		for(int i = 0; i < missionSheet.Length; i++)
		{
			editRegionProgress += (int)missionSheet[i].status;
			
			if(i != missionSheet.Length -1)
			{
				editRegionProgress += ",";
			}
		}
		
		Debug.Log(" SaveRegionProgress " + missionSheet[selectedMission].groupUnlocked + " next grp " + groupNext + " RegionProgress: " + editRegionProgress);
		
		SaveData.Manager.SaveRegionProgress(regionPrefix, editRegionProgress);
	}
	
	public void LoadMap()
	{
		Game.Manager.UpdateGameMap(gameMap);
		
		// Mission buttons are refreshed only when a sub-menu listener exists; with none, neither
		// call runs.
		if(setSubMenu != null)
		{
			setSubMenu(currSubPage);	
			UpdateMissionButtons();	
		}
	}
	
	public void BackToMainMenu()
	{
		Menu.Manager.ChangePage(2);
	}
	
	public void UpdateMissionButtons()
	{
		// With no listener nothing is raised; otherwise one event is raised per mission, with ids
		// starting at 1.
		if(updateMissionButton != null)
		{
			for(int i = 0; i < missionSheet.Length; i++)
			{
				updateMissionButton(i+1, missionSheet[i].status);
			}
		}
	}
	
	public void StageSelected(string str)
	{	
		// Stored even when no mission matches, so CloseBattleSelection retries the same title.
		selectedStage = str;
		
		for(int i = 0; i < missionSheet.Length; i++)
		{
			// Matching is by title, and missions with status none are skipped; the first match
			// wins through the break. If nothing matches, selectedMission, the AI settings and
			// dialogueTrigger keep their previous values.
			if(str == missionSheet[i].missionTitle && missionSheet[i].status != StageStatus.none)
			{	
				// Rewards are passed as strings by concatenating each one with an empty string.
				missionPopup.InitializeMissionPopup(missionSheet[i].missionTitle, missionSheet[i].description, missionSheet[i].goldReward + string.Empty, missionSheet[i].expReward + string.Empty);
				selectedMission = i;
				
				aiDifficulty = missionSheet[i].aiDifficulty;
				ignoreModelSize = missionSheet[i].ignoreModelSize;
				
				//initialize dialogue parameter
				if(missionSheet[i].hasDialogue)
				{
					dialogueTrigger = selectedStage;
				}
				else
				{
					dialogueTrigger = "none";
				}
				break;
			}
		}
	}

    public void OpenBattleSelection()
    {
        // All four arrays use the slot order middle, bottom, top, and the level arrays run
        // parallel to the name arrays, so index 0 of each describes the same unit.
        string[] enemyParty = new string[] {
            missionSheet[selectedMission].enemyParty.middle,
            missionSheet[selectedMission].enemyParty.bottom,
            missionSheet[selectedMission].enemyParty.top
        };

        int[] enemyPartyLevel = new int[] {
            missionSheet[selectedMission].enemyParty.middleLevel,
            missionSheet[selectedMission].enemyParty.bottomLevel,
            missionSheet[selectedMission].enemyParty.topLevel
        };

        string[] playerParty = new string[] {
            missionSheet[selectedMission].guestParty.middle,
            missionSheet[selectedMission].guestParty.bottom,
            missionSheet[selectedMission].guestParty.top
        };

        int[] playerPartyLevel = new int[] {
            missionSheet[selectedMission].guestParty.middleLevel,
            missionSheet[selectedMission].guestParty.bottomLevel,
            missionSheet[selectedMission].guestParty.topLevel
        };
		
		battleSelectController.TweenPopup();
		battleSelectController.InitializeBattleButtons(playerParty, playerPartyLevel, enemyParty, enemyPartyLevel);
    }
	
	public void CloseBattleSelection()
	{
		// Reruns the selection for the stored title, which reinitializes the mission popup and the
		// per-mission settings.
		StageSelected(selectedStage);
	}
	
	public int GetMissionExp()
	{
		// Both getters read the entry at selectedMission, so they reflect the last StageSelected
		// match.
		return missionSheet[selectedMission].expReward;
	}
	
	public int GetMissionGold()
	{
		return missionSheet[selectedMission].goldReward;
	}
	
	public void LoadDeadEngkanto(int i, DateTime s, DateTime e)
	{
		// Forwards the index and both times unchanged to the death monitor.
		DeathMonitorController.Instance.LoadDeadEngkanto(i, s, e);
	}
	
	#region CSV Exporting
	/// <summary>
	/// Editor tools from here on: each runs from the component's context menu and rewrites
	/// serialized sheet data in place.
	/// </summary>
	[ContextMenu("AssignMissionSuffix")]
	public void AssignMissionSuffix ()
	{
		for(int i = 0; i < mindanaoSheet.Length; i++){
		
			// Only titles still equal to the bare placeholder get the 1-based index appended, so
			// entry 0 becomes "Mindanao1"; descriptions follow the same rule.
			if(mindanaoSheet[i].missionTitle == "Mindanao")
				mindanaoSheet[i].missionTitle = "Mindanao" + (i+1);
			
			if(mindanaoSheet[i].description == "Mindanao_Desc")
				mindanaoSheet[i].description = "Mindanao_Desc" + (i+1);
			
			// Rewards are overwritten for every entry, whatever the title check found.
			mindanaoSheet[i].expReward = 100;
			mindanaoSheet[i].goldReward = 100;
		}
	}
	
	[ContextMenu("SpellingCorrection")]
	public void SpellingCorrection ()
	{
		string prevName = "syokoy";
		string newName = "siyokoy";
		
		// Replaces the old spelling in any of the three enemy slots of every region; guest parties
		// are not touched.
		for(int i = 0; i < luzonSheet.Length; i++){
			if(luzonSheet[i].enemyParty.top == prevName)
				luzonSheet[i].enemyParty.top = newName;
			
			if(luzonSheet[i].enemyParty.middle == prevName)
				luzonSheet[i].enemyParty.middle = newName;
			
			if(luzonSheet[i].enemyParty.bottom == prevName)
				luzonSheet[i].enemyParty.bottom = newName;
		}
		
		for(int i = 0; i < visayasSheet.Length; i++){
			if(visayasSheet[i].enemyParty.top == prevName)
				visayasSheet[i].enemyParty.top = newName;
			
			if(visayasSheet[i].enemyParty.middle == prevName)
				visayasSheet[i].enemyParty.middle = newName;
			
			if(visayasSheet[i].enemyParty.bottom == prevName)
				visayasSheet[i].enemyParty.bottom = newName;
		}
		
		for(int i = 0; i < mindanaoSheet.Length; i++){
			if(mindanaoSheet[i].enemyParty.top == prevName)
				mindanaoSheet[i].enemyParty.top = newName;
			
			if(mindanaoSheet[i].enemyParty.middle == prevName)
				mindanaoSheet[i].enemyParty.middle = newName;
			
			if(mindanaoSheet[i].enemyParty.bottom == prevName)
				mindanaoSheet[i].enemyParty.bottom = newName;
		}
	}
	
	[ContextMenu("AssignLocations")]
	public void AssignLocations ()
	{
		//Luzon //0 
		string[] luzonBackgrounds = new string[]{
			"Volcano",//0
			"Forest",
			"Forest",
			"Forest",
			"Forest",
			"Forest",
			"Riverside",//6
			"Forest",
			"Riverside",//8
			"Forest",
			"Riverside",//10
			"Forest",
			"Riverside",//12
			"Forest",
			"Forest",
			"Forest",
			"Mountain",//16
			"Mountain",
			"Mountain",
			"Forest",
			"Mountain",//20
			"Mountain",
			"Forest",
			"Riverside",//23
			"Forest",
			"Forest",
			"Mountain",//26
			"Mountain",
			"Forest",
			"Forest",
			"Riverside",//30
			"Forest",
			"Forest",
			"Mountain",//33
			"Mountain",
			"Volcano",//35
			"Mountain",//36
			"Riverside",//37
			"Forest",
			"Forest",
		};

		// The table has 40 entries, one per Luzon mission index, so luzonSheet may hold at most 40
		// missions here.
		for(int i = 0; i < luzonSheet.Length; i++)
		{
			luzonSheet[i].background = luzonBackgrounds[i];
		}
	}
	
	[ContextMenu("SetRewards")]
	public void SetRewards ()
	{
		// Running counter that drives both exp and unit levels; it only grows within a region.
		float val = 0.0f;
		
		//luzon
		for(int i = 0; i < luzonSheet.Length; i++)
		{
			// Luzon missions 0 to 2 keep whatever rewards, AI and levels they already have.
			if(i > 2)	//first three mission gets default exp and gold
			{
				luzonSheet[i].goldReward = 100;
				// Missions past the midpoint get harder AI; with 40 missions, indices 21 and up
				// use 0.75.
				if(i > luzonSheet.Length/2)
				{
					luzonSheet[i].aiDifficulty = 0.75f;
				}
				else
				{
					luzonSheet[i].aiDifficulty = 0.5f;
				}
				// val rises by 1 on each odd index: index 3 gives 1 and exp 110, index 4 stays at
				// 1, and index 5 gives 2 and exp 120.
				if(i % 2 != 0) val++;
				luzonSheet[i].expReward = 100 + Mathf.RoundToInt(val)*10;
				
				// Levels are set only for occupied slots; a slot with an empty name keeps its
				// stored level.
				if(luzonSheet[i].enemyParty.middle != string.Empty) luzonSheet[i].enemyParty.middleLevel = Mathf.RoundToInt(val);
				if(luzonSheet[i].enemyParty.bottom != string.Empty) luzonSheet[i].enemyParty.bottomLevel = Mathf.RoundToInt(val);
				if(luzonSheet[i].enemyParty.top != string.Empty) luzonSheet[i].enemyParty.topLevel = Mathf.RoundToInt(val);
				
				if(luzonSheet[i].guestParty.middle != string.Empty) luzonSheet[i].guestParty.middleLevel = Mathf.RoundToInt(val);
				if(luzonSheet[i].guestParty.bottom != string.Empty) luzonSheet[i].guestParty.bottomLevel = Mathf.RoundToInt(val);
				if(luzonSheet[i].guestParty.top != string.Empty) luzonSheet[i].guestParty.topLevel = Mathf.RoundToInt(val);
			}
		}
		
		//visayas
		val = 19;
		// Visayas restarts the counter at 19 and adds 1.5 on even indices. RoundToInt rounds
		// halves to the even integer, so index 0 gives 20.5 → 20 and exp 390, index 2 gives 22 and
		// exp 414, and index 4 gives 23.5 → 24 and exp 438.
		for(int i = 0; i < visayasSheet.Length; i++)
		{
			visayasSheet[i].aiDifficulty = 1f;
			
			// Gold is 175 only above the midpoint; with 10 missions that is indices 6 to 9.
			if(i > visayasSheet.Length/2)
			{
				visayasSheet[i].goldReward = 175;
			}
			else
			{
				visayasSheet[i].goldReward = 150;
			}
			
			if(i % 2 == 0) val += 1.5f;
			
			visayasSheet[i].expReward = 150 + Mathf.RoundToInt(val)*12;
			
			if(visayasSheet[i].enemyParty.middle != string.Empty) visayasSheet[i].enemyParty.middleLevel = Mathf.RoundToInt(val);
			if(visayasSheet[i].enemyParty.bottom != string.Empty) visayasSheet[i].enemyParty.bottomLevel = Mathf.RoundToInt(val);
			if(visayasSheet[i].enemyParty.top != string.Empty) visayasSheet[i].enemyParty.topLevel = Mathf.RoundToInt(val);
			
			if(visayasSheet[i].guestParty.middle != string.Empty) visayasSheet[i].guestParty.middleLevel = Mathf.RoundToInt(val);
			if(visayasSheet[i].guestParty.bottom != string.Empty) visayasSheet[i].guestParty.bottomLevel = Mathf.RoundToInt(val);
			if(visayasSheet[i].guestParty.top != string.Empty) visayasSheet[i].guestParty.topLevel = Mathf.RoundToInt(val);
		}
		
		//mindanao
		val = 51;
		// Mindanao restarts at 51 and adds 2 on even indices: index 0 gives 53 and exp 995, and
		// index 2 gives 55 and exp 1025.
		for(int i = 0; i < mindanaoSheet.Length; i++)
		{
			mindanaoSheet[i].aiDifficulty = 1f;
			
			if(i > mindanaoSheet.Length/2)
			{
				mindanaoSheet[i].goldReward = 250;
			}
			else
			{
				mindanaoSheet[i].goldReward = 200;
			}
			
			if(i % 2 == 0) val += 2;
			
			mindanaoSheet[i].expReward = 200 + Mathf.RoundToInt(val)*15;
			
			if(mindanaoSheet[i].enemyParty.middle != string.Empty) mindanaoSheet[i].enemyParty.middleLevel = Mathf.RoundToInt(val);
			if(mindanaoSheet[i].enemyParty.bottom != string.Empty) mindanaoSheet[i].enemyParty.bottomLevel = Mathf.RoundToInt(val);
			if(mindanaoSheet[i].enemyParty.top != string.Empty) mindanaoSheet[i].enemyParty.topLevel = Mathf.RoundToInt(val);
			
			if(mindanaoSheet[i].guestParty.middle != string.Empty) mindanaoSheet[i].guestParty.middleLevel = Mathf.RoundToInt(val);
			if(mindanaoSheet[i].guestParty.bottom != string.Empty) mindanaoSheet[i].guestParty.bottomLevel = Mathf.RoundToInt(val);
			if(mindanaoSheet[i].guestParty.top != string.Empty) mindanaoSheet[i].guestParty.topLevel = Mathf.RoundToInt(val);
		}
	}
	
	[ContextMenu("CorrectBackground")]
	public void CorrectBackground ()
	{
		for(int i = 0; i < luzonSheet.Length; i++)
		{
			// Turns the plural background name into the singular one that AssignLocations uses.
			if(luzonSheet[i].background == "Mountains")
			{
				luzonSheet[i].background = "Mountain";
			}
		}
		
		for(int i = 0; i < visayasSheet.Length; i++)
		{
			if(visayasSheet[i].background == "Mountains")
			{
				visayasSheet[i].background = "Mountain";
			}
		}
		
		for(int i = 0; i < mindanaoSheet.Length; i++)
		{
			if(mindanaoSheet[i].background == "Mountains")
			{
				mindanaoSheet[i].background = "Mountain";
			}
		}
	}
	
	[ContextMenu("GenerateMissionSheet")]
	public void GenerateMissionSheet()
	{
		// Written under the project's data folder.
		string path = Application.dataPath + "/MissionsExport.csv";

        // The UTF8Encoding flag only affects GetPreamble, and GetBytes of an empty string yields
        // no bytes, so a new file starts empty.
        if(!System.IO.File.Exists(path))
        {
		    using(System.IO.FileStream fs = System.IO.File.Create(path))
		    {
				string content = string.Empty;
				
				Byte[] text = new System.Text.UTF8Encoding(true).GetBytes(content);
				
				fs.Write(text, 0, text.Length);
			}
		}
		
		// Appends rather than overwrites: each run adds another header line followed by all rows,
		// so an existing export grows.
		using (System.IO.StreamWriter sw = System.IO.File.AppendText(path))
		{
			// The header ends with a comma, matching the trailing comma on each row.
			string content = "Mission Name,Gold Reward,Exp Reward,Background,Enemy - middle,Enemy - middle level,Enemy - bottom,Enemy - bottom level,Enemy - top,Enemy - top level,PlayerGuest - middle,PlayerGuest - middle level,PlayerGuest - bottom,PlayerGuest - bottom level,PlayerGuest - top,PlayerGuest - top level,";
			
			sw.WriteLine(content);
			
			// Regions are written in the fixed order Luzon, Visayas, Mindanao, with no column
			// naming the region.
			ExportMissionSheet(luzonSheet, sw);
			ExportMissionSheet(visayasSheet, sw);
			ExportMissionSheet(mindanaoSheet, sw);
		}
	}
	
	public void ExportMissionSheet(MissionSheet[] msheet, System.IO.StreamWriter sw)
	{
		string content = string.Empty;
		
		for(int i = 0; i < msheet.Length; i++)
		{
			// Each row is rebuilt from scratch per mission, and the field order must stay in step
			// with the header in GenerateMissionSheet.
			content = msheet[i].missionTitle + ",";
			content += msheet[i].goldReward + ",";
			content += msheet[i].expReward + ",";
			content += msheet[i].background + ",";
			
			//enemy parties
			content += msheet[i].enemyParty.middle + ",";
			content += msheet[i].enemyParty.middleLevel + ",";
			content += msheet[i].enemyParty.bottom + ",";
			content += msheet[i].enemyParty.bottomLevel + ",";
			content += msheet[i].enemyParty.top + ",";
			content += msheet[i].enemyParty.topLevel + ",";
			
			//guest parties
			content += msheet[i].guestParty.middle + ",";
			content += msheet[i].guestParty.middleLevel + ",";
			content += msheet[i].guestParty.bottom + ",";
			content += msheet[i].guestParty.bottomLevel + ",";
			content += msheet[i].guestParty.top + ",";
			content += msheet[i].guestParty.topLevel + ",";
			
			Debug.Log(content);
			
			sw.WriteLine(content);
		}
	}
	#endregion
}
