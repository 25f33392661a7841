// The MainGame scene, built in code: what the scene would hold, with its inspector values. The
// managers kept by DontDestroyOnLoad, with the menu side's UI under them, are built on the first
// load only; the rest (the battle side) is built again on every load, as Unity reloads a scene.
// Each area of the game adds its part in its own file (MainGame.*.cs).
using System.Linq;
using UnityEngine;
using static SceneKit;

public static partial class MainGame
{
	public const string Name = "MainGame";

	public static void Build()
	{
		Player.BeginScene();
		var before = Player.Roots();
		bool first = !before.Any(r => r.GetComponent<Game>() != null);
		if (first)
		{
			Sheets = Data.Build();
			BuildManagers();
			BuildMenu();
			BuildMissions();
			BuildShop();
			BuildProfile();
			BuildGallery();
			BuildTraining();
			BuildStory();
			BuildSettings();
		}
		BuildBattle();
		foreach (GameObject root in Player.Roots().Except(before)) Fill(root);
		Player.EndScene();
	}

	// Each area of the menu side (kept), in its own file MainGame.*.cs.
	static partial void BuildMissions();
	static partial void BuildShop();
	static partial void BuildProfile();
	static partial void BuildGallery();
	static partial void BuildTraining();
	static partial void BuildStory();
	static partial void BuildSettings();

	// The battle side: built on every load of the scene. BuildBattle calls BuildTutorials with the
	// battle's dialogue UI, under which the tutorial menus go.
	static partial void BuildBattle();
	static partial void BuildTutorials(GameObject dialogueUi);

	public static Sheets Sheets;
	public static GameObject GameManager, MenuRoot;
	public static Mission MissionManager => Object.FindObjectOfType(typeof(Mission)) as Mission;
	public static Menu MenuManager;

	/// <summary>The managers that live through the whole run.</summary>
	static void BuildManagers()
	{
		GameManager = Obj("GameManager");
		GameManager.AddComponent<Game>();
		Obj<SaveData>("SaveDataManager", null);
		Obj<TimerMonitor>("TimerMonitorManager", null);
		Obj<Resource>("ResourceManager", null).resourceData = Sheets.Pool;
		Obj<Monster>("MonsterManager", null).monSheet = Sheets.Monsters;
		Obj<MonsterCollection>("MonsterCollectionManager", null);
		Obj<Item>("ItemManager", null).itemSheet = Sheets.Items;
		Obj<Equipment>("EquipmentManager", null);
		Obj<IAP>("IAPManager", null).inAppProducts = Data.Products();
		Obj<Elements>("ElementsManager", null);
		Obj<FacebookSocial>("FacebookManager", null);
		var language = Obj("LanguageManager");
		language.AddComponent<Localization>().languages = new[] { new TextAsset { name = "English", text = string.Join("\n", Sheets.Texts) } };
		language.AddComponent<Language>();
		Resources.Add("Fonts/Ampersand", Obj<UIFont>("Ampersand", null).gameObject);
		Resources.Add("Fonts/HighTower", Obj<UIFont>("HighTower", null).gameObject);
		Obj<DeathMonitorController>("DeathMonitor", GameManager);
		var mission = Obj("MissionManager");
		mission.AddComponent<UIRoot>();
		var missions = mission.AddComponent<Mission>();
		missions.gameMap = GameMap.missionMap;
		missions.luzonSheet = Sheets.Luzon.ToArray();
		missions.visayasSheet = Sheets.Visayas.ToArray();
		missions.mindanaoSheet = Sheets.Mindanao.ToArray();
		missions.missionSheet = missions.luzonSheet;
		var audio = Obj<Audio>("AudioManager", null);
		audio.gameObject.AddComponent<AudioListener>();
		audio.Soundtracks = Sheets.Tracks;
	}

	/// <summary>The menu manager with its UI root and the pages of the start.</summary>
	static void BuildMenu()
	{
		MenuRoot = Obj("Menu");
		MenuRoot.AddComponent<UIRoot>();
		MenuManager = MenuRoot.AddComponent<Menu>();
		MenuManager.gameMap = GameMap.menu;

		// Page 0: the loading bar fills, then the start button opens the intro or the main page.
		var start = Obj("StartPage", MenuRoot);
		start.AddComponent<StoryController>().menuPage = MenuPage.start;
		var loading = Obj<LoadingScreen>("Loading", start);
		loading.uiSlider = Obj<UISlider>("Bar", loading.gameObject);
		Button("Start", start, MenuRoot, "LoadingScreen");

		// Page 1: the main page.
		var main = Obj<MainPageController>("MainPage", MenuRoot);
		main.menuPage = MenuPage.main;
		main.menuTweener = Obj<TweenPosition>("Options", main.gameObject);
		main.avatarsLeft = Obj<TweenPosition>("AvatarLeft", main.gameObject);
		main.avatarsRight = Obj<TweenPosition>("AvatarRight", main.gameObject);
		foreach (UITweener t in new[] { main.menuTweener, main.avatarsLeft, main.avatarsRight }) t.enabled = false;

		// Page 10: the intro story.
		var intro = Obj<IntroStoryController>("IntroPage", MenuRoot);
		intro.menuPage = MenuPage.intro;
		intro.settingsTweener = Obj<TweenPosition>("Panel", intro.gameObject);
		intro.settingsTweener.enabled = false;
		intro.background = Obj("Background", intro.gameObject);
		intro.textDisplay = Obj<UILabel>("Text", intro.background);
		intro.endIntroButton = Button("Play", intro.background, intro.gameObject, "UnTweenSettings");
		intro.backButton = intro.endIntroButton;

		MenuManager.partsList = new System.Collections.Generic.List<GameObject> { start, main.gameObject, intro.gameObject };
	}

	/// <summary>A scene button: a click sends method (with an int, when given) to target.</summary>
	public static GameObject Button(string name, GameObject parent, GameObject target, string method, int? param = null)
	{
		var go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		Obj<UILabel>("Label", go).text = name;
		var button = go.AddComponent<UIButtonEvent>();
		button.trigger = UIButtonEvent.Trigger.OnClick;
		button.ButtonFrequency = 0f;
		button.targets = new[] { new TargetObject { target = target, functionName = method, param = param ?? 0 } };
		return go;
	}
}
