// The menu side of the missions: the main page's options, the menu bar, the starter page (9) and the
// story arcs page (2); under the mission manager, the three region maps with their pins, the mission
// popup and the party selection.
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

public static partial class MainGame
{
	static partial void BuildMissions()
	{
		var main = MenuRoot.transform.Find("MainPage").GetComponent<MainPageController>();
		string[] options = { "Play", "Story", "Training", "Gallery", "Shop", "Profile", "Settings" };
		for (int i = 0; i < options.Length; i++) Button(options[i], main.menuTweener.gameObject, main.gameObject, "MenuSelected", i + 1);
		MenuManager.partsList.Add(MenuBar());
		MenuManager.partsList.Add(StarterPage());
		MenuManager.partsList.Add(StoryPage());

		Mission mission = MissionManager;
		var maps = Obj("Maps", mission.gameObject);
		string[] regions = { "Luzon", "Visayas", "Mindanao" };
		int[] pins = { Sheets.Luzon.Count, Sheets.Visayas.Count, Sheets.Mindanao.Count };
		for (int r = 0; r < regions.Length; r++)
		{
			var map = Obj<RegionalMenuController>(regions[r], maps);
			map.subMenuPage = (SubMenuPage)r;
			map.backButton = Button("Back", map.gameObject, mission.gameObject, "BackToMainMenu");
			for (int i = 1; i <= pins[r]; i++) Pin(map.gameObject, regions[r].ToLower(), i);
		}
		mission.missionPopup = MissionPopup(mission.gameObject);
		mission.battleSelectController = PartySelection(mission.gameObject);
		mission.partsList = new List<GameObject> { maps, mission.missionPopup.gameObject, mission.battleSelectController.gameObject };
	}

	/// <summary>The menu bar: a button per page (its id), on every menu page, the chosen one in its
	/// colour; ids 4 and 5 wait for the tutorials.</summary>
	static GameObject MenuBar()
	{
		var bar = Obj<MenuSelectionsController>("MenuBar", MenuRoot);
		bar.subMenuPage = SubMenuPage.menu;
		string[] names = { "", "Main", "Story", "", "Training", "Gallery", "Shop", "Profile", "Settings", "Starter" };
		for (int id = 1; id < names.Length; id++)
		{
			if (names[id] == "") continue;
			var button = Obj<MenuButtons>(names[id], bar.gameObject);
			button.id = id;
			button.menuSelections = bar;
			button.color = new Color(1f, 0.8f, 0f);
			button.gameObject.AddComponent<BoxCollider>();
			button.gameObject.AddComponent<UIButtonTween>();
			Obj<UILabel>("Label", button.gameObject).text = names[id];
		}
		return bar.gameObject;
	}

	/// <summary>Page 9: the three starters, their stats, accept and back.</summary>
	static GameObject StarterPage()
	{
		var page = Obj<BeginnerEngkanto>("StarterPage", MenuRoot);
		page.menuPage = MenuPage.starter;
		page.gameObject.AddComponent<StoryController>().menuPage = MenuPage.starter;
		page.settingsTweener = Obj<TweenPosition>("Panel", page.gameObject);
		page.settingsTweener.enabled = false;
		GameObject panel = page.settingsTweener.gameObject;
		string[] starters = { "Kapre", "Tikbalang", "Sirena" };
		for (int i = 0; i < starters.Length; i++) Button(starters[i], panel, page.gameObject, "BeginnerSelected", i);
		page.acceptBtn = Button("Accept", panel, page.gameObject, "BeginnerChosen");
		page.acceptBtn.SetActive(false);
		page.backButton = page.GetComponent<StoryController>().backButton = Button("Back", panel, page.gameObject, "UnTweenSettings");
		return page.gameObject;
	}

	/// <summary>Page 2: the three story arcs (a locked one is tinted and ignores clicks) and back.</summary>
	static GameObject StoryPage()
	{
		var page = Obj<StorySelectionsController>("StoryPage", MenuRoot);
		page.menuPage = MenuPage.story;
		page.gameObject.AddComponent<StoryController>().menuPage = MenuPage.story;
		page.settingsTweener = Obj<TweenPosition>("Panel", page.gameObject);
		page.settingsTweener.enabled = false;
		GameObject panel = page.settingsTweener.gameObject;
		string[] arcs = { "Luzon", "Visayas", "Mindanao" };
		page.arcSel = new ArcSelection[arcs.Length];
		for (int i = 0; i < arcs.Length; i++)
		{
			GameObject go = Button(arcs[i], panel, null, "WasClicked");
			go.GetComponent<UIButtonEvent>().targets[0].target = go;
			page.arcSel[i] = go.AddComponent<ArcSelection>();
			page.arcSel[i].id = i;
			page.arcSel[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
			page.arcSel[i].storySelections = page;
		}
		page.backButton = page.GetComponent<StoryController>().backButton = Button("Back", panel, page.gameObject, "UnTweenStory");
		return page.gameObject;
	}

	/// <summary>A mission pin, named by its number; its sprite shows the mission's status.</summary>
	static void Pin(GameObject map, string region, int number)
	{
		var pin = Obj<UISprite>(number.ToString(), map);
		pin.transform.localPosition = new Vector3(60 * ((number - 1) % 10), -80 * ((number - 1) / 10), 0);
		pin.gameObject.AddComponent<BoxCollider>();
		pin.gameObject.AddComponent<TweenPosition>().enabled = false;
		var stage = pin.gameObject.AddComponent<StageSelection>();
		stage.missionTitle = region;
		stage.animatedBit = Obj<UISprite>("Bit", pin.gameObject).gameObject;
	}

	/// <summary>The mission popup: title, description, gold and exp (labels named after their
	/// fields), close and fight.</summary>
	static MissionPopupController MissionPopup(GameObject parent)
	{
		var popup = Obj<MissionPopupController>("MissionPopup", parent);
		popup.missionPopUpTweener = popup.gameObject.AddComponent<TweenScale>();
		popup.missionPopUpTweener.enabled = false;
		popup.backButton = Button("Close", popup.gameObject, popup.gameObject, "UnTweenPopup");
		Button("Fight", popup.gameObject, popup.gameObject, "OpenBattleSelection");
		return popup;
	}

	/// <summary>The party selection: three versus rows (an enemy and a party slot each), the roster
	/// of the run's creatures (owned ones white), back and start.</summary>
	static BattleSelectionController PartySelection(GameObject parent)
	{
		var party = Obj<BattleSelectionController>("Party", parent);
		party.battleSelectTweener = party.gameObject.AddComponent<TweenPosition>();
		party.battleSelectTweener.enabled = false;
		party.header = Obj<UILabel>("Header", party.gameObject);
		party.backButton = Button("Back", party.gameObject, party.gameObject, "UnTweenEngkantoVersus");
		party.startGameButton = Button("Start", party.gameObject, party.gameObject, "StartStage");
		party.EnemyParty = new UISprite[3];
		party.PlayerParty = new EngkantoPartyBtn[3];
		party.engkantoVersus = new UITweener[3];
		for (int i = 0; i < 3; i++)
		{
			var row = Obj<TweenPosition>("Versus" + (i + 1), party.gameObject);
			row.enabled = false;
			party.engkantoVersus[i] = row;
			party.EnemyParty[i] = Obj<UISprite>("Enemy", row.gameObject);
			var slot = party.PlayerParty[i] = Obj<EngkantoPartyBtn>("Slot", row.gameObject);
			slot.buttonId = i;
			slot.engkantoSprite = slot.gameObject.AddComponent<UISprite>();
			slot.battleSelectController = party;
		}
		party.partySelect = Obj("Roster", party.gameObject);
		foreach (string name in Data.Creatures)
		{
			var button = Obj<BattleSelectBtnController>(name, party.partySelect);
			button.uiSprite = button.gameObject.AddComponent<UISprite>();
			button.name = name;
			button.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			button.battleSelectController = party;
			Obj<UILabel>("Timer", button.gameObject);
		}
		return party;
	}
}
