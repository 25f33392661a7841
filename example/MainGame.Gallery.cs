// The gallery page (page 5; the main page's options 3 and 4 open it on the training or the skills
// tab): a button per creature of the run, white when captured; the info popup of a captured one
// with its stats, its four skills, the arrows that browse the captured ones, and the training tab
// with a button per stat (hp/sp, str, agi) that starts a training, speeds it up and collects it.
using UnityEngine;
using static SceneKit;

public static partial class MainGame
{
	static partial void BuildGallery()
	{
		var page = Obj<GalleryMainController>("Gallery", MenuRoot);
		page.menuPage = MenuPage.gallery;
		var panel = Obj("Panel", page.gameObject);
		page.galleryTweener = panel.AddComponent<TweenPosition>();
		page.galleryTweener.enabled = false;
		page.backButton = Button("Back", panel, page.gameObject, "UnTweenGallery");
		foreach (string creature in Data.Creatures)
		{
			var btn = Obj<GalleryBtnController>(creature, panel);
			btn.gameObject.AddComponent<BoxCollider>();
			btn.uiSprite = btn.gameObject.AddComponent<UISprite>();
			btn.name = creature;
			btn.color = new Color(0.3f, 0.3f, 0.3f, 1f);
			btn.galleryMainController = page;
			page.galleryBtnController.Add(btn);
		}

		// The info popup: hidden until a captured creature is clicked. Its menu page is left unset,
		// as in the inspector: it hears no page of its own.
		var info = Obj<EngkantosInfoController>("Info", page.gameObject, false);
		page.engkantosInfo = info;
		GameObject go = info.gameObject;
		info.sprite = Obj<UISprite>("Sprite", go);
		info.name = Obj<UILabel>("Name", go);
		info.level = Obj<UILabel>("Level", go);
		info.description = Obj<UILabel>("Description", go);
		info.exp = Obj<UILabel>("Exp", go);
		info.hp = Obj<UILabel>("Hp", go);
		info.sp = Obj<UILabel>("Sp", go);
		info.str = Obj<UILabel>("Str", go);
		info.agi = Obj<UILabel>("Agi", go);
		info.trainingPoints = Obj<UILabel>("TrainingPoints", go);
		info.backButton = Button("Back", go, page.gameObject, "HideEngkantosInfo");
		page.inactive_fade = Obj<InactiveFade>("Browse", go);
		page.inactive_fade.gameObject.AddComponent<BoxCollider>();
		page.inactive_fade.left_button = Button("Left", page.inactive_fade.gameObject, page.gameObject, "LeftEngkantoInfo");
		page.inactive_fade.right_button = Button("Right", page.inactive_fade.gameObject, page.gameObject, "RightEngkantoInfo");

		var tabs = Obj("Tabs", go);
		info.skillsTabBtn = Tab("SkillsTab", tabs, go, 0);
		info.trainingTabBtn = Tab("TrainingTab", tabs, go, 1);
		info.skillsTab = Obj("Skills", go);
		info.skillsInfo = new SkillsInfo[4];
		for (int i = 0; i < 4; i++)
		{
			var skill = Obj<SkillsInfo>("Skill" + (i + 1), info.skillsTab);
			skill.skillSprite = Obj<UISprite>("Icon", skill.gameObject);
			skill.skillName = Obj<UILabel>("Name", skill.gameObject);
			skill.skillDescription = Obj<UILabel>("Description", skill.gameObject);
			info.skillsInfo[i] = skill;
		}
		info.trainingTab = Obj("Training", go);
		info.trainBtnController = new[] {
			TrainingButton("Hpsp", info, TrainingContent.hpsp),
			TrainingButton("Str", info, TrainingContent.str),
			TrainingButton("Agi", info, TrainingContent.agi),
		};

		MenuManager.trainingController = info;
		MenuRoot.transform.Find("MainPage").GetComponent<MainPageController>().galleryMain = page;
		MenuManager.partsList.Add(page.gameObject);
		// The skill sheet, for the info's skills, when the scene holds no Skills manager.
		if (Resources.Load("System/SkillsManager") == null) Prefab<Skills>("System/SkillsManager", k => k.skillSheet = Sheets.Skills);
	}

	/// <summary>A tab button of the info popup: a click selects its tab, its checkbox shows it.</summary>
	static GameObject Tab(string name, GameObject tabs, GameObject info, int index)
	{
		GameObject tab = Button(name, tabs, info, "SelectTab", index);
		tab.AddComponent<UICheckbox>().radioButtonRoot = tabs.transform;
		return tab;
	}

	/// <summary>A stat's training button: its stats, the cost to start (Intro), then while it trains
	/// the bar, the countdown and the speed-up cost (Ongoing/SpeedUp), and once paid Collect.</summary>
	static TrainingBtnController TrainingButton(string name, EngkantosInfoController info, TrainingContent content)
	{
		var btn = Obj<TrainingBtnController>(name, info.trainingTab);
		GameObject go = btn.gameObject;
		go.AddComponent<BoxCollider>();
		btn.trainContent = content;
		btn.engkantoController = info;
		btn.stat1 = Obj<UILabel>("Stat1", go);
		btn.stat2 = Obj<UILabel>("Stat2", go);
		btn.introNotifier = Obj("Intro", go);
		Obj<UILabel>("Label", btn.introNotifier).text = "train, TP:";
		btn.trainingcost = Obj<UILabel>("Cost", btn.introNotifier);
		btn.trainingNotifier = Obj("Ongoing", go, false);
		btn.uiSlider = Obj<UISlider>("Bar", btn.trainingNotifier);
		btn.timer = Obj<UILabel>("Timer", btn.trainingNotifier);
		btn.trainingText = Obj("SpeedUp", btn.trainingNotifier);
		Obj<UILabel>("Label", btn.trainingText).text = "speed up, gold:";
		btn.speedupcost = Obj<UILabel>("Cost", btn.trainingText);
		btn.speedupText = Obj("Collect", btn.trainingNotifier, false);
		Obj<UILabel>("Label", btn.speedupText).text = "collect";
		return btn;
	}
}
