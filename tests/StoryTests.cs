/*
 * Plays the menu and battle flows through Run's host by clicks, keys, waits and sent messages,
 * then checks the managers' state and the saved prefs. Settings and Battle are entry helpers the
 * other checks build on. Showing and Next read and advance the numbered tutorial menus under T.
 * Several checks repeat a flow on the same run or on the run from Next() to show that saved values
 * carry over and that tutorial rewards come only once.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Run;

public class StoryTests
{
	/// <summary>
	/// Waits a second so the main page is ready, then selects menu item 7, which must land on the
	/// settings page.
	/// </summary>
	static Run Settings(Run run)
	{
		run.Host.Wait(1);
		run.Host.Send("Menu/MainPage", "MenuSelected", 7);
		run.Host.Wait(2);
		Assert.Equal(MenuPage.settings, run.Page);
		return run;
	}

	[Fact]
	public void IntroFadesInEachPageInTurnThenPlayOpensTheMainPage()
	{
		var run = new Run().Started();
		GameObject play = Host.Find("Menu/IntroPage/Background/Play");
		var text = Host.Find("Menu/IntroPage/Background/Text").GetComponent<UILabel>();
		run.Host.Wait(3.9f);
		// The first page is checked 3.9 s in. The increment waits 6 s after each check, so page p
		// is read at 3.9 + 6(p−1) s, and page 14 at 81.9 s. The alpha range catches each page
		// part-way through its fade, and Play stays hidden until after the last page.
		for (int page = 1; page <= 14; page++, run.Host.Wait(6))
		{
			Assert.Equal("Intro page " + page, text.text);
			Assert.InRange(text.alpha, 0.3f, 0.7f);
			Assert.False(play.activeSelf);
		}
		Assert.True(play.activeSelf);
		run.Host.Click("Menu/IntroPage/Background/Play");
		run.Host.Wait(1);
		Assert.Equal(MenuPage.main, run.Page);
		run.NoErrors();
	}

	[Fact]
	public void SettingsKeepTheVolumesScrollTheCreditsAndGoBack()
	{
		var run = Settings(new Run().Started());
		// The sound volume starts at 0.5 on a fresh run.
		Assert.Equal(0.5f, Audio.Manager.soundVol);
		run.Host.Send("Menu/SettingsPage", "OnSoundChange", 0.3f);
		run.Host.Send("Menu/SettingsPage", "OnMusicChange", 0.8f);
		run.Host.Click("Menu/SettingsPage/Panel/Credits");
		run.Host.Wait(3);
		Assert.InRange(Host.Find("Menu/SettingsPage/Credits/ScrollBar").GetComponent<UIScrollBar>().scrollValue, 0.02f, 0.04f);
		// Opening the credits makes their own Back the target of Escape. Escaping them hands it
		// back to the panel's Back, and a second Escape returns to the main page.
		Assert.Same(Host.Find("Menu/SettingsPage/Credits/Back"), Menu.Manager.currentBackButton);
		run.Host.Key(KeyCode.Escape);
		run.Host.Wait(1);
		Assert.Same(Host.Find("Menu/SettingsPage/Panel/Back"), Menu.Manager.currentBackButton);
		run.Host.Key(KeyCode.Escape);
		run.Host.Wait(1);
		Assert.Equal(MenuPage.main, run.Page);
		run.NoErrors();

		// A fresh settings page on the next run must read back the 0.3 and 0.8 set above, both in
		// the audio manager and on the music slider.
		var next = Settings(run.Next().Started());
		Assert.Equal((0.3f, 0.8f), (Audio.Manager.soundVol, Audio.Manager.musicVol));
		Assert.Equal(0.8f, Host.Find("Menu/SettingsPage/Panel/Music").GetComponent<UISlider>().sliderValue);
		next.NoErrors();
	}

	[Fact]
	public void FacebookToggleAsksTheSignInAndShowsLoggedOut()
	{
		var run = Settings(new Run().Started());
		var button = Host.Find("Menu/SettingsPage/Panel/Facebook").GetComponent<UISprite>();
		Assert.Equal("fb_login", button.spriteName);
		// The sprite is blanked so that only the click can restore fb_login; no sign-in is left
		// pending afterwards.
		button.spriteName = "";
		run.Host.Click("Menu/SettingsPage/Panel/Facebook");
		Assert.Equal("fb_login", button.spriteName);
		Assert.False(Game.Manager.isfbprocessing);
		run.NoErrors();
	}

	[Fact]
	public void AudioPlaysOneMusicAtTheSavedVolumeAndFreesFinishedTracks()
	{
		var run = new Run().Started();
		Audio.Manager.OnMusicChange(0.8f);
		var tracks = Resource.Manager.resourceData.First(r => r.resourceName == "track").cacheData;
		run.Host.Send("AudioManager", "PlayMusic", "BattleBGM");
		run.Host.Send("AudioManager", "PlayMusic", "Victory");
		run.Host.Send("AudioManager", "PlaySound", "Charge");
		var playing = Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(a => a.isPlaying);
		// Victory replaces BattleBGM, so only one music source plays, at the 0.8 music volume.
		// Charge plays at the default 0.5 sound volume.
		Assert.Equal(new[] { "Charge 0.5", "Victory 0.8" }, playing.Select(a => a.clip.name + " " + a.volume).OrderBy(s => s));
		Assert.Equal(2, tracks.Count(c => c.isAssigned));
		// After 1.1 s one of the two assigned track cache entries is freed, and only Victory still
		// holds an audio source.
		run.Host.Wait(1.1f);
		Assert.Equal(1, tracks.Count(c => c.isAssigned));
		Assert.Equal(new[] { "Victory" }, Audio.Manager.Soundtracks.Where(t => t.audioSource.Count > 0).Select(t => t.trackName));
		run.NoErrors();
	}

	/// <summary>
	/// An empty font name falls back to Ampersand. A named font is loaded as given, and the sprite
	/// gets the localized text as its sprite name.
	/// </summary>
	[Theory]
	[InlineData("", "Ampersand")]
	[InlineData("HighTower", "HighTower")]
	public void LocalizeFillsLabelsAndSpritesWithTheNamedFont(string font, string loaded)
	{
		var run = new Run();
		var label = new GameObject("label").AddComponent<UILabel>();
		var sprite = new GameObject("sprite").AddComponent<UISprite>();
		Language.Manager.Localize("IntroText3", label, font);
		Language.Manager.Localize("IntroText3", sprite, font);
		Assert.Equal(("Intro page 3", loaded, "Intro page 3"), (label.text, label.font.name, sprite.spriteName));
		run.NoErrors();
	}

	/// <summary>
	/// Tutorial menus are children named T followed by an index from 0 to 13.
	/// </summary>
	const string T = "Battle/UI/DialogueUI/Tutorial";

	/// <summary>
	/// Sends the mission text to BattleEntry as is and gives the battle 2 s to set up. It reuses a
	/// given run so that repeated battles share saved state.
	/// </summary>
	static Run Battle(string mission, Run run = null)
	{
		run = run ?? new Run().Started();
		run.Host.Send("BattleEntry", "Enter", mission);
		run.Host.Wait(2);
		return run;
	}

	/// <summary>The tutorial menus whose contents show.</summary>
	static int[] Showing() { return Enumerable.Range(0, 14).Where(i => Host.Find(T + i + "/Contents").activeSelf).ToArray(); }

	/// <summary>
	/// Each tap clicks the Next button inside the given tutorial menu's contents.
	/// </summary>
	static void Next(Run run, int tutorial, int taps) { for (int i = 0; i < taps; i++) run.Host.Click(T + tutorial + "/Contents/Next"); }

	[Fact]
	public void FirstTutorialBattleTeachesEachStepThenRewardsSavesAndEnds()
	{
		var run = Battle("luzon1 tikbalang:1");
		Assert.Equal(10f, CombatSetup.Manager.GetEnemyParty()[0].STR);
		// An empty step means no click, only a wait and taps on the menu already shown. Step 2
		// (clicking the enemy) waits 3 s instead of 0.1 s; each step must leave exactly its one
		// menu showing.
		string[] steps = { "Field/PlayerMiddle/tikbalang", "Lower/Skill1", "Field/EnemyMiddle/aswang", "", "Field/PlayerBottom/anitun", "Lower/Skill1", "Field/EnemyMiddle/aswang" };
		int[] menus = { 1, 2, 5, 5, 6, 7, 8 }, taps = { 3, 4, 0, 1, 2, 1, 5 };
		for (int i = 0; i < steps.Length; i++)
		{
			if (steps[i] != "") run.Host.Click("Battle/UI/" + steps[i]);
			run.Host.Wait(i == 2 ? 3 : 0.1f);
			Assert.Equal(new[] { menus[i] }, Showing());
			Next(run, menus[i], taps[i]);
		}
		Assert.Equal("Received 250 folkstones", Text(T + "8/Contents/Instruction"));
		run.Host.Wait(1.5f);
		Assert.Equal(GameMap.missionMap, Game.Manager.gameMap);
		// The reward gives 250 gold and a second creature, and CombatStarter is saved as 1.
		Assert.Equal((250, 2, 1), (Game.Manager.PlayerGold, MonsterCollection.Manager.monSheet.Count, SecurePrefs.GetInt("CombatStarter")));
		Assert.StartsWith("3,2,", SecurePrefs.GetString("luzon_progress"));
		run.NoErrors();
	}

	[Fact]
	public void SecondTutorialBattleTeachesTheCaptureScrollAndSlotMachineThenRewardsOnce()
	{
		var run = new Run().Started();
		// The second pass plays the same tutorial again. Gold stays 150 and the creature count
		// stays 2, so the reward is not paid twice.
		for (int time = 0; time < 2; time++)
		{
			Battle("luzon2 kapre:3", run);
			Next(run, 9, 4);
			run.Host.Click("Battle/UI/Lower/Items/Item6");
			Assert.Equal(new[] { 10 }, Showing());
			run.Host.Click("Battle/UI/Field/EnemyMiddle/duwende");
			run.Host.Wait(1.5f);
			Assert.Equal(new[] { 12 }, Showing());
			// Each reel symbol's sprite name past its first seven characters gives the rigged
			// sequence checked below.
			string reel = string.Join(",", Enumerable.Range(1, 9).Select(i => Host.Find("Battle/UI/SlotMachine/Reel1/Symbol" + i).GetComponent<UISprite>().spriteName.Substring(7)));
			Assert.Equal("NO,YES,NO,NO,YES,NO,NO,YES,YES", reel);
			Next(run, 12, 9);
			run.Host.Wait(1.5f);
			Assert.Equal((GameMap.missionMap, 150, 2), (Game.Manager.gameMap, Game.Manager.PlayerGold, MonsterCollection.Manager.monSheet.Count));
		}
		// Only after the second tutorial is the saved tutorial progress 1. The non-tutorial luzon4
		// then shows no menu and leaves the items unrigged.
		Assert.Equal(1, SaveData.Manager.LoadTutorial());
		Battle("luzon4 kapre:3", run);
		Assert.Equal((0, false), (Showing().Length, Item.Manager.isRigged));
		run.NoErrors();
	}

	[Fact]
	public void ThirdTutorialBattleShowsTheInfoPanelAndSkillBarThenRewardsAndEndsTheTutorials()
	{
		var run = Battle("luzon3 kapre:3");
		// The potion stock is read before the battle, so the reward is checked as exactly three
		// more.
		int stock = Item.Manager.CheckItemStock("item_herbPotion")[0];
		Next(run, 13, 2);
		run.Host.Wait(0.5f);
		Assert.Equal(("kapre", 7), (Text("Battle/UI/StatsInfo/Panel/Name"), Host.Find("Battle/UI/StatsInfo/Panel").GetComponentsInChildren<StatusAilmentInfo>().Length));
		Next(run, 13, 13);
		run.Host.Wait(0.5f);
		Assert.Equal((false, "kapre_smash"), (Host.Find("Battle/UI/StatsInfo/Panel").activeSelf, Host.Find("Battle/UI/Lower/Skill1/Image").GetComponent<UISprite>().spriteName));
		Next(run, 13, 5);
		run.Host.Wait(1.5f);
		// The third tutorial ends with 100 gold, three herb potions and saved tutorial progress 2.
		Assert.Equal((GameMap.missionMap, 100, stock + 3, 2), (Game.Manager.gameMap, Game.Manager.PlayerGold, Item.Manager.CheckItemStock("item_herbPotion")[0], SaveData.Manager.LoadTutorial()));
		run.NoErrors();
	}

	[Theory]
	[InlineData("luzon1", -1, 1, true)]
	[InlineData("luzon2", 9, 0, true)]
	[InlineData("luzon3", 13, 0, false)]
	[InlineData("luzon4", -1, 0, false)]
	public void EachTutorialBattleOpensWithItsMenuAndOtherBattlesAreUntouched(string mission, int showing, int step, bool rigged)
	{
		var run = Battle(mission + " kapre:3");
		// A showing value of −1 means no tutorial menu is open.
		Assert.Equal(showing < 0 ? new int[0] : new[] { showing }, Showing());
		Assert.Equal((step, rigged), (Dialogue.Manager.sequenceIndex, Item.Manager.isRigged));
		run.NoErrors();
	}

	[Theory]
	[InlineData("luzon1", 8, 250, 1, 0)]
	[InlineData("luzon2", 12, 150, 1, 0)]
	[InlineData("luzon3", 13, 100, 0, 3)]
	public void SkippingGivesTheRewardsOnlyOnceAndEndsTheBattle(string mission, int last, int gold, int creatures, int potions)
	{
		var run = new Run().Started();
		int stock = Item.Manager.CheckItemStock("item_herbPotion")[0];
		for (int time = 0; time < 2; time++)
		{
			Battle(mission + " kapre:3", run);
			// Skipping is sent to the battle's last tutorial menu. The second pass must pay no
			// second reward.
			run.Host.Send(T + last, "SkipTutorial");
			run.Host.Wait(1.5f);
			Assert.Equal(GameMap.missionMap, Game.Manager.gameMap);
			Assert.Equal((gold, 1 + creatures, stock + potions), (Game.Manager.PlayerGold, MonsterCollection.Manager.monSheet.Count, Item.Manager.CheckItemStock("item_herbPotion")[0]));
		}
		// Progress after skipping: 2 for the menu 13 tutorial, 1 for menu 12, 0 for menu 8.
		Assert.Equal(last == 13 ? 2 : last == 12 ? 1 : 0, SaveData.Manager.LoadTutorial());
		run.NoErrors();
	}
}
