/*
 * Tests of the menus and the mission map: main-page options and menu bar, the starter choice,
 * story arcs and pin statuses, the mission popup, party selection, the missions' editor commands,
 * saved wins, and a battle's return to the map. OnMain makes a first start through the intro, runs
 * an optional hook, then starts again, so each test works on a later launch that reads what the
 * hook saved. Seed writes one pin's status into a region's saved progress. Sprite turns a disabled
 * sprite into "", so hidden pins compare as empty.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenusTests
{
	/// <summary>A run on the main page: a first start (through the intro) and a later one.</summary>
	static Run OnMain(Action<Run> beforeSecondStart = null)
	{
		// The hook runs between the two starts, so what it saves is loaded by the second one.
		var first = new Run().Started();
		beforeSecondStart?.Invoke(first);
		var run = first.Next().Started();
		run.Host.Wait(1);
		return run;
	}

	static void Seed(string region, int pin, StageStatus status)
	{
		int[] progress = SaveData.Manager.LoadRegionProgress(region);
		// Pins are numbered from 1, so pin n is stored at index n - 1.
		progress[pin - 1] = (int)status;
		SecurePrefs.SetString(region + "_progress", string.Join(",", progress));
	}

	static string Sprite(string path)
	{
		var sprite = Host.Find(path).GetComponent<UISprite>();
		return sprite.enabled ? sprite.spriteName : "";
	}

	[Fact]
	public void MainOptionsOpenTheirPagesAndTheBarWaitsForTheTutorials()
	{
		var run = OnMain();
		foreach (var (option, page) in new[] { ("Story", MenuPage.story), ("Shop", MenuPage.shop), ("Settings", MenuPage.settings) })
		{
			run.Host.Click("Menu/MainPage/Options/" + option);
			run.Host.Wait(1.5f);
			Assert.Equal(page, run.Page);
			run.Host.Click("Menu/MenuBar/Main");
			run.Host.Wait(1.5f);
			Assert.Equal(MenuPage.main, run.Page);
		}
		// Until the tutorial step is saved, the gallery button leaves the page on main.
		run.Host.Click("Menu/MenuBar/Gallery");
		run.Host.Wait(0.5f);
		Assert.Equal(MenuPage.main, run.Page);
		// Once step 2 is saved, the gallery opens, its label takes its button's color, and the
		// main label turns white.
		SaveData.Manager.SaveTutorial(2);
		run.Host.Click("Menu/MenuBar/Gallery");
		run.Host.Wait(0.5f);
		Assert.Equal(MenuPage.gallery, run.Page);
		Assert.Equal(Host.Find("Menu/MenuBar/Gallery").GetComponent<MenuButtons>().color, Host.Find("Menu/MenuBar/Gallery/Label").GetComponent<UILabel>().color);
		Assert.Equal(Color.white, Host.Find("Menu/MenuBar/Main/Label").GetComponent<UILabel>().color);
		run.NoErrors();
	}

	[Fact]
	public void TheChosenStarterJoinsTheCollectionAndIsKept()
	{
		var run = OnMain();
		run.Host.Click("Menu/MenuBar/Starter");
		run.Host.Wait(1);
		Assert.Equal(MenuPage.starter, run.Page);
		// Selecting Sirena shows its sheet's base health, and accepting it must leave sirena as
		// the only creature after the next start.
		run.Host.Click("Menu/StarterPage/Panel/Sirena");
		Assert.Equal("Health:  " + Monster.Manager.monSheet[Monster.Manager.MonsterInfo("sirena")].baseHealth, Host.Find("Menu/StarterPage/engkantoHp").GetComponent<UILabel>().text);
		run.Host.Click("Menu/StarterPage/Panel/Accept");
		run.Host.Wait(1);
		Assert.Equal(MenuPage.main, run.Page);
		run.NoErrors();
		run.Next().Started();
		Assert.Equal(new[] { "sirena" }, MonsterCollection.Manager.monSheet.Select(m => m.name));
	}

	[Fact]
	public void ArcsOpenUpToTheSavedProgressAndPinsShowTheSavedStatuses()
	{
		// Arc progress 1 opens Visayas but not Mindanao. Pins 1 and 2 are seeded as done and side
		// mission, and pin 3 keeps the locked status.
		var run = OnMain(_ => { SecurePrefs.SetInt("ArcProgress", 1); Seed("visayas", 1, StageStatus.maincompleted); Seed("visayas", 2, StageStatus.sideunlocked); });
		run.Host.Click("Menu/MainPage/Options/Story");
		run.Host.Wait(1.5f);
		run.Host.Click("Menu/StoryPage/Panel/Mindanao");
		Assert.Equal(GameMap.menu, Game.Manager.gameMap);
		run.Host.Click("Menu/StoryPage/Panel/Visayas");
		Assert.Equal(GameMap.missionMap, Game.Manager.gameMap);
		Assert.Equal(new[] { "pin-done", "pin-sidemission", "pin-locked" }, new[] { 1, 2, 3 }.Select(i => Sprite("MissionManager/Maps/Visayas/" + i)));
		Assert.False(Host.Find("MissionManager/Maps/Luzon").activeSelf);
		run.Host.Key(KeyCode.Escape);
		Assert.Equal(GameMap.menu, Game.Manager.gameMap);
		Assert.True(Host.Find("Menu/MenuBar").activeInHierarchy);
		run.NoErrors();
	}

	[Fact]
	public void APinFillsThePopupAndCloseReturnsToTheMap()
	{
		var run = OnMain();
		run.Host.Click("Menu/MainPage/Options/Story");
		run.Host.Wait(1.5f);
		run.Host.Click("Menu/StoryPage/Panel/Luzon");
		// Pin 2 is locked, so the popup stays empty; pin 1 fills the title, description and both
		// rewards.
		run.Host.Click("MissionManager/Maps/Luzon/2");
		Assert.Equal("", Host.Find("MissionManager/MissionPopup/missionTitle").GetComponent<UILabel>().text);
		run.Host.Click("MissionManager/Maps/Luzon/1");
		Assert.Equal("Luzon 1 | Defeat the aswang. | 50 folkstones | 40 exp", string.Join(" | ", new[] { "missionTitle", "missionDescription", "folkstonesReward", "expReward" }.Select(l => Host.Find("MissionManager/MissionPopup/" + l).GetComponent<UILabel>().text)));
		run.Host.Wait(0.5f);
		run.Host.Key(KeyCode.Escape);
		run.Host.Wait(0.5f);
		// With the popup closed, Escape belongs to the map's Back button.
		Assert.Same(Host.Find("MissionManager/Maps/Luzon/Back"), Menu.Manager.currentBackButton);
		run.NoErrors();
	}

	[Fact]
	public void ThePartyTakesOwnedEngkantosBesideTheGuestsShowsTheRevivingAndStarts()
	{
		var run = OnMain(first => {
			MonsterCollection.Manager.CaptureToCollection("kapre");
			MonsterCollection.Manager.CaptureToCollection("sirena");
			// The record marks sirena, which the later check expects, as reviving for five
			// minutes.
			SecurePrefs.SetString("DeadProgress", "1," + DateTime.Now + "," + DateTime.Now.AddMinutes(5) + "|");
		});
		run.Host.Click("Menu/MainPage/Options/Story");
		run.Host.Wait(1.5f);
		run.Host.Click("Menu/StoryPage/Panel/Luzon");
		run.Host.Key(KeyCode.Escape);
		run.Host.Wait(1);
		run.Host.Click("Menu/StoryPage/Panel/Luzon");
		run.Host.Click("MissionManager/Maps/Luzon/1");
		run.Host.Wait(0.5f);
		run.Host.Click("MissionManager/MissionPopup/Fight");
		run.Host.Wait(1.5f);
		Assert.StartsWith("REVIVING", Host.Find("MissionManager/Party/Roster/sirena/Timer").GetComponent<UILabel>().text);
		Assert.True(Host.Find("MissionManager/Party/Start").activeSelf);
		// Five roster clicks must leave kapre and the anitun in the slots and the third empty
		// ("box"); the reviving sirena is not taken.
		foreach (string name in new[] { "sirena", "aswang", "kapre", "kapre", "duwende" }) run.Host.Click("MissionManager/Party/Roster/" + name);
		Assert.Equal(new[] { "kapre", "anitun", "box" }, new[] { 1, 2, 3 }.Select(i => Sprite("MissionManager/Party/Versus" + i + "/Slot")));
		// Clicking a filled slot empties it, and kapre is then clicked back in.
		run.Host.Click("MissionManager/Party/Versus1/Slot");
		run.Host.Click("MissionManager/Party/Versus2/Slot");
		Assert.Equal(new[] { "box", "anitun", "box" }, new[] { 1, 2, 3 }.Select(i => Sprite("MissionManager/Party/Versus" + i + "/Slot")));
		run.Host.Click("MissionManager/Party/Roster/kapre");
		run.NoErrors();
		run.Host.Click("MissionManager/Party/Start");
		var party = Mission.Manager.battleSelectController;
		Assert.Equal(new[] { "kapre", "anitun", "" }, party.playerparty);
		// The guest anitun gets id -1, and the empty third slot gets "" and 0.
		Assert.Equal(new[] { 1, -1, 0 }, party.playerId);
		Assert.Equal(new[] { "aswang", "", "" }, party.enemyparty);
		Assert.Equal(GameMap.combat, Game.Manager.gameMap);
		Application.Quit();
		// Quitting must still save the one revive record.
		Assert.Single(SecurePrefs.GetString("DeadProgress").Split('|', StringSplitOptions.RemoveEmptyEntries));
	}

	/// <summary>The missions' editor commands on a new machine: the export writes every mission to the
	/// data folder; AssignLocations gives luzon9 the Riverside, on which its battle is fought.</summary>
	[Fact]
	public void MissionEditorCommandsExportAndAssignTheBackgrounds()
	{
		var run = new Run();
		// Deleting the data folder simulates a new machine, so the export must create the folder
		// again.
		Directory.Delete(Application.dataPath, true);
		run.Host.Send("MissionManager", "GenerateMissionSheet");
		Assert.Contains("luzon1,50,40,Forest,aswang,1,,1,,1,,1,anitun,3,,1,", File.ReadAllLines(Application.dataPath + "/MissionsExport.csv"));
		run.Host.Send("MissionManager", "AssignLocations");
		// Luzon9's battle must take the Riverside as its background, assigned by the command.
		run.Battle("luzon9 kapre:5");
		Assert.Equal("Riverside", Host.Find("Battle/UI/Background").transform.GetChild(0).name);
		run.NoErrors();
	}

	/// <summary>What winning a mission saves: the mission completed, a main one opens the next group,
	/// a boss moves the arc progress. Back from the battle the map shows it; the next run reads it.</summary>
	[Theory]
	[InlineData(1, StageStatus.maincurrent, "1:3 2:2 3:0 7:4", "1:pin-done 2:pin-current", 0)]
	[InlineData(7, StageStatus.sideunlocked, "7:7 6:0 8:0", "7:", 0)]
	[InlineData(36, StageStatus.bosscurrent, "36:11 37:4", "36:pin-done", 1)]
	public void AWonMissionIsSavedAndOpensWhatFollows(int pin, StageStatus seeded, string saved, string pins, int arcProgress)
	{
		var run = OnMain(_ => Seed("luzon", pin, seeded));
		run.Host.Click("Menu/MainPage/Options/Story");
		run.Host.Wait(1.5f);
		run.Host.Click("Menu/StoryPage/Panel/Luzon");
		run.Host.Click("MissionManager/Maps/Luzon/" + pin);
		// Clicking the pin selects the mission; saving then records it as won, and loading the
		// menu scene returns to the map.
		Mission.Manager.SaveRegionProgress();
		Game.Manager.LoadMenuScene();
		run.Host.Frames(2);
		Assert.Equal(GameMap.missionMap, Game.Manager.gameMap);
		// Each item is "pin:sprite"; "7:" expects an empty sprite, so pin 7 is hidden once its
		// side mission is won.
		foreach (string[] p in pins.Split(' ').Select(p => p.Split(':')))
			Assert.Equal(p[1], Sprite("MissionManager/Maps/Luzon/" + p[0]));
		run.NoErrors();
		run.Next();
		int[] progress = SaveData.Manager.LoadRegionProgress("luzon");
		// Each item is "pin:status". For the first row, winning pin 1 stores 3 there, opens pin 2
		// with 2, leaves pin 3 at 0 and sets pin 7 to 4.
		foreach (string[] e in saved.Split(' ').Select(e => e.Split(':')))
			Assert.Equal(int.Parse(e[1]), progress[int.Parse(e[0]) - 1]);
		// Only the boss row (pin 36) moves the arc progress to 1.
		Assert.Equal(arcProgress, SecurePrefs.GetInt("ArcProgress"));
	}

	/// <summary>From the party into the battle of the first mission and back: a victory shows the map
	/// with the mission completed and the next opened; a defeat brings the fallen back reviving.</summary>
	[Theory]
	[InlineData(true, "pin-done", "pin-current")]
	[InlineData(false, "pin-current", "pin-locked")]
	public void TheBattleFromThePartyComesBackToTheMap(bool win, string first, string second)
	{
		var run = OnMain(_ => MonsterCollection.Manager.CaptureToCollection("kapre"));
		run.Host.Click("Menu/MainPage/Options/Story");
		run.Host.Wait(1.5f);
		run.Host.Click("Menu/StoryPage/Panel/Luzon");
		run.Host.Click("MissionManager/Maps/Luzon/1");
		run.Host.Wait(0.5f);
		run.Host.Click("MissionManager/MissionPopup/Fight");
		run.Host.Wait(2.5f);
		run.Host.Click("MissionManager/Party/Roster/kapre");
		run.Host.Click("MissionManager/Party/Start");
		run.Host.Wait(1);
		(win ? CombatSetup.Manager.GetEnemyParty() : CombatSetup.Manager.GetPlayerParty())[0].HP = 0;
		// The HP set to 0 just above decides the outcome: the first enemy for a win, the first
		// party member for a defeat. Three seconds let the panel appear.
		run.Host.Wait(3);
		run.Host.Click(win ? "Battle/UI/Victory/Continue" : "Battle/UI/Defeat/Leave");
		run.Host.Wait(1);
		Assert.Equal(GameMap.missionMap, Game.Manager.gameMap);
		Assert.Equal(new[] { first, second }, new[] { 1, 2 }.Select(i => Sprite("MissionManager/Maps/Luzon/" + i)));
		run.Host.Click("MissionManager/Maps/Luzon/1");
		run.Host.Wait(0.5f);
		run.Host.Click("MissionManager/MissionPopup/Fight");
		run.Host.Wait(2.5f);
		// The Timer label's first line is "REVIVING" after a defeat and empty after a win.
		Assert.Equal(win ? "" : "REVIVING", Host.Find("MissionManager/Party/Roster/kapre/Timer").GetComponent<UILabel>().text.Split('\n')[0]);
		run.NoErrors();
	}
}
