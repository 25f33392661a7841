// The battle side of the MainGame scene, built again on every load: the combat manager under its
// UI root, the battle field with its slots and target points, the skill bar, the enemy AI, the
// dialogue gate, the skill table, the battle's panels (pause, defeat, victory...), the item bar,
// the in-battle shop, the capture's slot machine and the hero call. Its UI shows only on the combat
// map.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using static SceneKit;

public static partial class MainGame
{
	static partial void BuildBattle()
	{
		var root = Obj("Battle");
		root.AddComponent<UIRoot>();
		var combat = root.AddComponent<Combat>();
		combat.gameMap = GameMap.combat;
		combat.skillCostColor = Color.red;
		combat.skillOutColor = new Color(0.5f, 0.5f, 0.5f);
		combat.skillLockedColor = Color.black;
		Obj<Dialogue>("DialogueManager", null);
		Obj<Skills>("SkillsManager", null).skillSheet = Sheets.Skills;
		Obj("BattleEntry").AddComponent<BattleEntry>();

		var camera = Obj<Camera>("Camera", root);
		combat.cameraShake = camera.gameObject.AddComponent<CameraShake>();
		combat.cameraShake.isLocal = true;
		combat.cameraShake.intensityValue = 5f;

		// The UI of the battle, shown on the combat map only.
		var ui = Obj("UI", root, false);
		combat.partsList = new List<GameObject> { ui };
		BuildField(ui);
		combat.effectsPanel = Obj("Effects", ui).transform;
		combat.itemCaster = Obj<ItemCaster>("ItemCaster", ui);
		combat.darken = Obj<UISprite>("Darken", ui).gameObject;
		combat.darken.SetActive(false);
		combat.floatingText = Obj<FloatingText>("CombatText", ui);

		// Upper area: pause; lower area: the skill bar, which the enemy AI uses too.
		combat.upperArea = Area("Upper", ui);
		Button("Pause", combat.upperArea.gameObject, root, "TogglePauseGame");
		combat.lowerArea = Area("Lower", ui);
		var skills = new SkillBtn[4];
		for (int i = 0; i < 4; i++) skills[i] = SkillButton(i, combat.lowerArea.gameObject);
		Obj<EnemyAIController>("EnemyAI", ui).skillButtons = skills;
		BuildInfo(ui);

		combat.pausePopUP = Obj("Pause", ui, false);
		Button("Resume", combat.pausePopUP, root, "TogglePauseGame");
		Button("Pass", combat.pausePopUP, root, "PassGame");
		Button("Restart", combat.pausePopUP, root, "RestartGame");
		Button("Quit", combat.pausePopUP, root, "EndGame");
		combat.defeatPopUP = BuildDefeat(ui);
		combat.victoryPopUP = BuildVictory(ui);
		// The item bar under the skills, the in-battle shop, the capture's slot machine, the hero call.
		var items = BuildItemBar(combat.lowerArea.gameObject);
		combat.battleShop = BuildBattleShop(ui, root, combat.upperArea.gameObject, items);
		combat.slot_machine = BuildSlotMachine(ui);
		BuildHeroCall(combat.upperArea.gameObject, ui.transform.Find("Field").GetComponent<CombatSetup>().heroPoint);

		// Every battle step passes the dialogue gate: this menu of no step lets each one go on.
		var dialogueUi = Obj("DialogueUI", ui);
		dialogueUi.AddComponent<DialogueMenu>().sequenceIndex = -1;
		BuildTutorials(dialogueUi);
	}

	/// <summary>The battle field: three slots a side (middle, bottom, top on layers 14, 15, 13), the
	/// target points the casters move to (named by the row whose layer they take), the centres, the
	/// stat bars' parents and the background.</summary>
	static void BuildField(GameObject ui)
	{
		var bg = Obj("Background", ui);
		var field = Obj("Field", ui);
		var setup = field.AddComponent<CombatSetup>();
		setup.bgParent = bg.transform;
		string[] slots = { "Middle", "Bottom", "Top" }, rows = { "MiddleRow", "FrontRow", "BackRow" };
		int[] layers = { 14, 15, 13 };
		setup.PlayerPartyPositions = new Transform[3];
		setup.EnemyPartyPositions = new Transform[3];
		setup.PlayerPartySide = new Transform[3];
		setup.EnemyPartySide = new Transform[3];
		setup.RangedArea = new Transform[3];
		setup.playerstatparent = new Transform[3];
		setup.enemystatparent = new Transform[3];
		var playerStats = Obj("PlayerStats", ui);
		var enemyStats = Obj("EnemyStats", ui);
		GameObject playerSide = Obj("PlayerSide", field), enemySide = Obj("EnemySide", field), ranged = Obj("Ranged", field);
		for (int i = 0; i < 3; i++)
		{
			float y = 100f - 100f * i;
			setup.PlayerPartyPositions[i] = Point("Player" + slots[i], field, -400f, y, layers[i]);
			setup.EnemyPartyPositions[i] = Point("Enemy" + slots[i], field, 400f, y, layers[i]);
			setup.PlayerPartySide[i] = Point(rows[i], playerSide, -250f, y, 0);
			setup.EnemyPartySide[i] = Point(rows[i], enemySide, 250f, y, 0);
			setup.RangedArea[i] = Point(rows[i], ranged, 0f, y, 0);
			setup.playerstatparent[i] = Obj(slots[i], playerStats).transform;
			setup.enemystatparent[i] = Obj(slots[i], enemyStats).transform;
		}
		setup.PlayerPartyCenter = Point("GlobalCenter", field, -250f, 0f, 0);
		setup.EnemyPartyCenter = Point("GlobalCenter", field, 250f, 0f, 0);
		setup.RangedPlayerPartyCenter = Point("GlobalCenter", field, -100f, 0f, 0);
		setup.RangedEnemyPartyCenter = Point("GlobalCenter", field, 100f, 0f, 0);
		setup.heroPoint = Point("HeroPoint", field, -550f, 0f, 0);
	}

	static Transform Point(string name, GameObject parent, float x, float y, int layer)
	{
		var go = Obj(name, parent);
		go.layer = layer;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go.transform;
	}

	/// <summary>A menu area that ToggleBattleMenu slides out (false) and back (true).</summary>
	static TweenPosition Area(string name, GameObject ui)
	{
		var area = Obj<TweenPosition>(name, ui);
		area.to = Vector3.zero;
		area.from = new Vector3(0f, name == "Upper" ? 200f : -200f, 0f);
		area.duration = 0.3f;
		area.enabled = false;
		return area;
	}

	static SkillBtn SkillButton(int i, GameObject parent)
	{
		var button = Obj<SkillBtn>("Skill" + (i + 1), parent);
		button.boxID = i;
		button.gameObject.AddComponent<BoxCollider>();
		button.imageSprite = Obj<UISprite>("Image", button.gameObject);
		button.imageSprite.spriteName = "skillbox";
		button.lockSprite = Obj<UISprite>("Lock", button.gameObject);
		button.lockSprite.spriteName = "lock";
		button.lockSprite.gameObject.SetActive(false);
		var pulse = button.gameObject.AddComponent<TweenScale>();
		pulse.to = new Vector3(1.1f, 1.1f, 1f);
		pulse.style = UITweener.Style.PingPong;
		pulse.enabled = false;
		button.uiTween = pulse;
		return button;
	}

	/// <summary>The skill popup (a long press on a skill) and a unit's info panel (a double click).</summary>
	static void BuildInfo(GameObject ui)
	{
		var skillInfo = Obj<SkillInfoController>("SkillInfo", ui);
		skillInfo.skillName = Obj<UILabel>("Name", skillInfo.gameObject);
		skillInfo.skillDesc = Obj<UILabel>("Description", skillInfo.gameObject);
		skillInfo.gameObject.AddComponent<TweenPosition>().enabled = false;
		skillInfo.gameObject.AddComponent<TweenScale>().enabled = false;
		var stats = Obj<BattleStatsInfoController>("StatsInfo", ui);
		stats.tweenPos = stats.gameObject.AddComponent<TweenPosition>();
		stats.tweenPos.eventReceiver = stats.gameObject;
		stats.tweenPos.enabled = false;
		var panel = Obj("Panel", stats.gameObject, false);
		stats.parentObj = panel.transform;
		stats.avatarParent = Obj("Avatar", panel).transform;
		stats.monsterAvatar = Obj<UISprite>("Sprite", stats.avatarParent.gameObject);
		stats.monsterElement = Obj<UISprite>("Element", panel);
		stats.monsterName = Obj<UILabel>("Name", panel);
		stats.monsterLevel = Obj<UILabel>("Level", panel);
		stats.hpSlider = Obj<UISlider>("HPBar", panel);
		stats.hpLabel = Obj<UILabel>("HP", panel);
		stats.spSlider = Obj<UISlider>("SPBar", panel);
		stats.spLabel = Obj<UILabel>("SP", panel);
		stats.grid = Obj<UIGrid>("Ailments", panel);
	}

	/// <summary>The defeat panel: the revive cost, Revive (for gold) and Leave.</summary>
	static GameObject BuildDefeat(GameObject ui)
	{
		var defeat = Obj<DefeatPanel>("Defeat", ui);
		defeat.defeatTweener = Slide(defeat.gameObject);
		defeat.reviveCost = Obj<UILabel>("Cost", defeat.gameObject);
		Button("Revive", defeat.gameObject, defeat.gameObject, "PurchaseRevive");
		Button("Leave", defeat.gameObject, defeat.gameObject, "BackToMain");
		return defeat.gameObject;
	}

	/// <summary>The victory panel: mission EXP and gold counting up, then each party slot's share
	/// counting down into the engkanto (ApplyExp on the third), and Continue.</summary>
	static GameObject BuildVictory(GameObject ui)
	{
		var victory = Obj<BattleEvaluation>("Victory", ui);
		Slide(victory.gameObject);
		victory.expRewardVal = Counter("Exp", victory.gameObject, "ExpDone");
		victory.goldRewardVal = Counter("Gold", victory.gameObject, null);
		victory.expEval = new ExpEvaluation[3];
		for (int i = 0; i < 3; i++) victory.expEval[i] = Counter("Slot" + (i + 1), victory.gameObject, "ApplyExp");
		Button("Continue", victory.gameObject, victory.gameObject, "SkipBattleEvaluation");
		return victory.gameObject;
	}

	/// <summary>The item bar: a button for each of the item loader's six items, showing its stock.</summary>
	static ItemLoaderController BuildItemBar(GameObject lower)
	{
		var loader = Obj<ItemLoaderController>("Items", lower);
		loader.itemBtns = new ItemBtn[6];
		for (int i = 0; i < 6; i++)
		{
			var button = Obj<ItemBtn>("Item" + (i + 1), loader.gameObject);
			button.gameObject.AddComponent<BoxCollider>();
			button.itemIcon = Obj<UISprite>("Icon", button.gameObject);
			button.itemQtyLabel = Obj<UILabel>("Qty", button.gameObject);
			loader.itemBtns[i] = button;
		}
		return loader;
	}

	/// <summary>The in-battle shop: its upper button opens the list (Combat.ToggleBattleShop) and
	/// slides the panel in (InGamePurchController.TweenShop); a cell opens the item's card, whose Buy
	/// buys one; Close slides the panel out and closes the list.</summary>
	static GameObject BuildBattleShop(GameObject ui, GameObject combat, GameObject upper, ItemLoaderController items)
	{
		var panel = Obj<InGamePurchController>("Shop", ui);
		panel.shopTweener = Slide(panel.gameObject);
		panel.playerGold = Obj<UILabel>("Gold", panel.gameObject);
		var shop = Obj<InGameShopController>("BattleShop", panel.gameObject, false);
		shop.playerGold = panel.playerGold;
		shop.rosterParent = Obj("Roster", shop.gameObject).transform;
		shop.ilc = items;
		var card = Obj("ItemInfo", shop.gameObject);
		shop.itemNameLabel = Obj<UILabel>("Name", card);
		shop.descNameLabel = Obj<UILabel>("Desc", card);
		shop.itemPriceLabel = Obj<UILabel>("Price", card);
		shop.itemQty = Obj<UILabel>("Stock", card);
		shop.itemIcon = Obj<UISprite>("Icon", card);
		Popup(card, out shop.itemTpos, out shop.itemTscale);
		Button("Buy", card, shop.gameObject, "ContinueItemPurchase");
		Button("Cancel", card, shop.gameObject, "CancelItemPurchase");
		Also(Button("Shop", upper, combat, "ToggleBattleShop"), panel.gameObject, "TweenShop");
		Also(Button("Close", shop.gameObject, panel.gameObject, "UnTweenShop"), combat, "ToggleBattleShop");
		return shop.gameObject;
	}

	/// <summary>The capture's slot machine: three reels of nine YES/NO symbols (the first three
	/// again at the end, where the reel loops), each a tenth of a second of its 0.9 s roll, and the
	/// button that starts and stops them.</summary>
	static SlotMachineMinigame BuildSlotMachine(GameObject ui)
	{
		var machine = Obj<SlotMachineMinigame>("SlotMachine", ui, false);
		machine.settingsTweener = Slide(machine.gameObject);
		machine.instruction = Obj<UILabel>("Instruction", machine.gameObject);
		machine.buttonEvent = Button("Roll", machine.gameObject, machine.gameObject, "BeginSlotRoll").GetComponent<UIButtonEvent>();
		// GetTimeReference gives the symbol before the last mark the reel has passed: the first mark
		// is a lead-in at the start.
		machine.slot_item_ranges.Add(new SlotItemRanges { slot_name = "start", centered = 0f });
		for (int i = 0; i < 9; i++) machine.slot_item_ranges.Add(new SlotItemRanges { slot_name = "slot" + (i + 1), centered = i * 0.1f });
		machine.slotRoll = new SlotRollController[3];
		for (int r = 0; r < 3; r++)
		{
			var reel = Obj<SlotRollController>("Reel" + (r + 1), machine.gameObject);
			reel.slotRoll = reel.gameObject.AddComponent<Animation>();
			reel.slotRoll.clip = new AnimationClip { name = "slotrollanim", length = 0.9f };
			reel.slotMachine = machine;
			for (int i = 0; i < 12; i++) reel.slot_item.Add(Obj<UISprite>("Symbol" + (i + 1), reel.gameObject));
			machine.slotRoll[r] = reel;
		}
		return machine;
	}

	/// <summary>The hero call's button, and the skill button its guest hero uses (the first skill).</summary>
	static void BuildHeroCall(GameObject upper, Transform heroPoint)
	{
		var call = Obj<HeroCallController>("HeroCall", upper);
		Button("Call", call.gameObject, call.gameObject, "CallHero");
		call.heroPoint = heroPoint;
		var skill = Obj("HeroSkill", call.gameObject);
		skill.AddComponent<BoxCollider>();
		skill.AddComponent<UICheckbox>();
		Obj<UISprite>("Image", skill).spriteName = "skillbox";
		call.skillButtons = skill.AddComponent<SkillButtons>();
		call.skillButtons.lockSprite = Obj<UISprite>("Lock", skill);
	}

	/// <summary>A panel waiting off screen, brought in by its tween.</summary>
	static TweenPosition Slide(GameObject panel)
	{
		var tween = panel.AddComponent<TweenPosition>();
		tween.from = new Vector3(0f, -800f, 0f);
		tween.duration = 0.4f;
		tween.enabled = false;
		panel.transform.localPosition = tween.from;
		return tween;
	}

	/// <summary>A counting label; when its count ends it sends done to the panel.</summary>
	static ExpEvaluation Counter(string name, GameObject panel, string done)
	{
		var label = Obj<UILabel>(name, panel);
		var value = label.gameObject.AddComponent<TweenValue>();
		value.enabled = false;
		value.eventReceiver = panel;
		value.callWhenFinished = done;
		return label.gameObject.AddComponent<ExpEvaluation>();
	}
}

/// <summary>The host's way into a battle while the mission map and party selection are not in the
/// scene: "Enter MISSION PARTY" (e.g. "luzon1 kapre:5,sirena:5") selects the region and mission as
/// the map does, puts the owned engkantos (name:level) into the collection when they are not there, and
/// starts the battle as the party selection's StartStage does.</summary>
public class BattleEntry : MonoBehaviour
{
	public void Enter(string spec)
	{
		string[] words = spec.Split(' ');
		Mission mission = Mission.Manager;
		// The region as the map's SetRegion chooses it (less its party popup, not in this scene).
		string region = words[0].TrimEnd("0123456789".ToCharArray());
		typeof(Mission).GetField("regionPrefix", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(mission, region);
		mission.missionSheet = region == "visayas" ? mission.visayasSheet : region == "mindanao" ? mission.mindanaoSheet : mission.luzonSheet;
		int[] progress = SaveData.Manager.LoadRegionProgress(region);
		for (int i = 0; i < progress.Length; i++) mission.missionSheet[i].status = (StageStatus)progress[i];
		for (int i = 0; i < mission.missionSheet.Length; i++)
			if (mission.missionSheet[i].missionTitle == words[0])
			{
				mission.selectedMission = i;
				mission.aiDifficulty = mission.missionSheet[i].aiDifficulty;
				mission.ignoreModelSize = mission.missionSheet[i].ignoreModelSize;
				mission.dialogueTrigger = mission.missionSheet[i].hasDialogue ? words[0] : "none";
			}
		MissionSheet sheet = mission.missionSheet[mission.selectedMission];
		string[] guests = { sheet.guestParty.middle, sheet.guestParty.bottom, sheet.guestParty.top };
		int[] guestLevels = { sheet.guestParty.middleLevel, sheet.guestParty.bottomLevel, sheet.guestParty.topLevel };
		string[] enemies = { sheet.enemyParty.middle, sheet.enemyParty.bottom, sheet.enemyParty.top };
		int[] enemyLevels = { sheet.enemyParty.middleLevel, sheet.enemyParty.bottomLevel, sheet.enemyParty.topLevel };

		string[] party = new string[3];
		int[] ids = new int[3];
		string[] owned = words.Length > 1 ? words[1].Split(',') : new string[0];
		for (int i = 0, next = 0; i < 3; i++)
		{
			party[i] = string.Empty;
			if (!string.IsNullOrEmpty(guests[i])) { party[i] = guests[i]; ids[i] = -1; continue; }
			if (next >= owned.Length) continue;
			string[] owner = owned[next++].Split(':');
			MonsterCollection collection = MonsterCollection.Manager;
			if (collection.MonsterInfo(owner[0]) == -1)
			{
				collection.CaptureToCollection(owner[0]);
				MonsterSheet caught = collection.monSheet[collection.monSheet.Count - 1];
				caught.currentLevel = owner.Length > 1 ? int.Parse(owner[1]) : 1;
				caught.currentXP = collection.ComputedExp(caught.currentLevel);
				SaveData.Manager.SaveMonsterData();
			}
			MonsterSheet own = collection.monSheet[collection.MonsterInfo(owner[0])];
			party[i] = own.name;
			guestLevels[i] = own.currentLevel;
			ids[i] = own.captureID;
		}
		Game.Manager.LoadCombatScene(party, guestLevels, enemies, enemyLevels, ids);
	}
}
