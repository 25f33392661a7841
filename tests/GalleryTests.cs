/*
 * Tests of the menu's creature gallery, its info popup with training and browsing, the revive
 * timers and the game clock. Saved writes a save into prefs before Started, so the new run reads
 * it at start-up. Open reaches a creature's info by sending MenuSelected to the main page rather
 * than clicking. Several tests quit with Application.Quit and start run.Next to check what was
 * saved and read back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Run;

public class GalleryTests
{
	/// <summary>
	/// Path prefix of the info popup's children.
	/// </summary>
	const string Info = "Menu/Gallery/Info/";

	/// <summary>A run on a save with kapre (level 3, 4 TP) and tikbalang (level 2, 2 TP), on the main page.</summary>
	static Run Saved(int gold = 0)
	{
		var run = new Run();
		// Records are separated by '|' and fields by commas. The record change checked after the
		// hpsp training shows which fields move.
		Host.Pref("MonstersInfo", "1,kapre,kapre,3,1000,120,80,12,8,4,0,0,0|2,tikbalang,tikbalang,2,500,100,90,10,14,2,0,0,0|");
		Host.Pref("PlayerGold", gold.ToString());
		Host.Pref("IntroIsDone", "1");
		// Started comes after the prefs so that they are in place when the run starts.
		return run.Started();
	}

	/// <summary>The main page's option 3 (training tab) or 4 (skills tab), then a creature's info.</summary>
	static void Open(Run run, int option, string creature)
	{
		run.Host.Wait(1);
		run.Host.Send("Menu/MainPage", "MenuSelected", option);
		run.Host.Wait(1.5f);
		run.Host.Click("Menu/Gallery/Panel/" + creature);
		run.Host.Wait(0.5f);
	}

	static EngkantosInfoController InfoPopup { get { return Host.Find("Menu/Gallery/Info").GetComponent<EngkantosInfoController>(); } }

	[Fact]
	public void GalleryShowsTheCapturedBrowsesThemWithWrapAroundAndLeaves()
	{
		var run = Saved();
		run.Host.Wait(1);
		run.Host.Send("Menu/MainPage", "MenuSelected", 4);
		run.Host.Wait(1);
		Assert.Equal(MenuPage.gallery, run.Page);
		// The first click, before half a second has passed, leaves the info hidden; only the click
		// after the wait opens it.
		run.Host.Click("Menu/Gallery/Panel/kapre");
		Assert.False(Host.Find("Menu/Gallery/Info").activeSelf);
		run.Host.Wait(0.5f);
		run.Host.Click("Menu/Gallery/Panel/kapre");
		// An owned creature (tikbalang) keeps a white card, while one not owned (sirena) is
		// tinted.
		Assert.Equal(Color.white, Host.Find("Menu/Gallery/Panel/tikbalang").GetComponent<UISprite>().color);
		Assert.NotEqual(Color.white, Host.Find("Menu/Gallery/Panel/sirena").GetComponent<UISprite>().color);
		Assert.Equal("level 3", Text(Info + "Level"));
		Assert.Equal("hp   146", Text(Info + "Hp"));
		Assert.Contains("Deals [FF3300]34 DAMAGE", Text(Info + "Skills/Skill4/Description"));
		Assert.True(Host.Find(Info + "Skills").activeSelf);
		var names = new List<string>();
		// With two owned creatures the arrows wrap: Right from kapre gives tikbalang, Right again
		// gives kapre, and Left gives tikbalang.
		foreach (string arrow in new[] { "Right", "Right", "Left" })
		{
			run.Host.Click(Info + "Browse/" + arrow);
			run.Host.Wait(0.5f);
			names.Add(Text(Info + "Name"));
		}
		Assert.Equal(new[] { "Tikbalang", "Kapre", "Tikbalang" }, names);
		// The first Escape closes the info and the second leaves the gallery for the main page.
		run.Host.Key(KeyCode.Escape);
		run.Host.Wait(1);
		Assert.False(Host.Find("Menu/Gallery/Info").activeSelf);
		run.Host.Key(KeyCode.Escape);
		run.Host.Wait(1);
		Assert.Equal(MenuPage.main, run.Page);
		run.NoErrors();
	}

	[Fact]
	public void TrainingSpendsTpCountsDownSpeedsUpCollectsAndResumesAfterAQuit()
	{
		var run = Saved(50);
		Open(run, 3, "kapre");
		string hpsp = Info + "Training/Hpsp";
		// The training tab (option 3) hides the skills list.
		Assert.False(Host.Find(Info + "Skills").activeSelf);
		// The first click starts the hpsp training, taking TP from 4 to 3. A second later its
		// 10-second timer reads 8 or 9 seconds.
		run.Host.Click(hpsp);
		run.Host.Wait(1);
		Assert.Equal("Training Points: 3", Text(Info + "TrainingPoints"));
		Assert.Matches("^00:00:0[89]$", Text(hpsp + "/Ongoing/Timer"));
		// Clicking an ongoing training buys its speed-up for 2 gold (50 to 48) and offers Collect.
		run.Host.Click(hpsp);
		Assert.Equal(48, Game.Manager.PlayerGold);
		Assert.True(Host.Find(hpsp + "/Ongoing/Collect").activeSelf);
		// The third click collects. One frame later hp shows 156, 10 above the 146 shown before.
		run.Host.Click(hpsp);
		run.Host.Frames(1);
		Assert.Equal("hp   156", Text(hpsp + "/Stat1"));
		// After the training the record reads 130 and 90 where it had 120 and 80, TP 3 where it
		// had 4, and 1 in place of the first 0 for the hpsp level.
		Assert.Contains("1,kapre,kapre,3,1000,130,90,12,8,3,1,0,0|", SecurePrefs.GetString("MonstersInfo"));

		run.Host.Click(Info + "Training/Agi");
		// Agi training starts and the program quits at once. The next start must resume its timer
		// from the saved times, with 5 to 9 seconds left and TP at 2.
		Application.Quit();
		var next = run.Next().Started();
		Open(next, 3, "kapre");
		Assert.Matches("^00:00:0[5-9]$", Text(Info + "Training/Agi/Ongoing/Timer"));
		Assert.Equal("Training Points: 2", Text(Info + "TrainingPoints"));
		next.NoErrors();
	}

	/// <summary>A training that ends while another creature is shown raises its own creature's stat
	/// and leaves the list, so its button offers a new training when that creature is back.</summary>
	[Fact]
	public void ATrainingEndingWhileAnotherCreatureIsShownIsCollected()
	{
		var run = Saved();
		MonsterSheet kapre = MonsterCollection.Manager.monSheet[0];
		Open(run, 3, "kapre");
		run.Host.Click(Info + "Training/Hpsp");
		run.Host.Click(Info + "Browse/Right");
		// Ending kapre's training while tikbalang is shown must still raise kapre's hpspLevel on
		// the next frame and empty the list.
		InfoPopup.trainTimedEvents[0].TimeSpeedUp();
		run.Host.Frames(1);
		Assert.Equal("Tikbalang", Text(Info + "Name"));
		Assert.Equal(1, kapre.hpspLevel);
		Assert.Empty(InfoPopup.trainTimedEvents);
		run.Host.Click(Info + "Browse/Left");
		Assert.Equal(TrainingStatus.none, InfoPopup.trainBtnController[0].trainStatus);
		run.NoErrors();
	}

	/// <summary>The browse arrows fade a second after a release, but not when pressed again first.</summary>
	[Fact]
	public void BrowseArrowsStayWhilePressedAgain()
	{
		var run = Saved();
		Open(run, 4, "kapre");
		// A release starts the fade countdown.
		run.Host.Send(Info + "Browse", "OnPress", false);
		run.Host.Wait(0.5f);
		// Pressing again after half a second cancels it, so two seconds later the arrows still aim
		// at alpha 1.
		run.Host.Send(Info + "Browse", "OnPress", true);
		run.Host.Wait(2);
		Assert.Equal(1f, Host.Find(Info + "Browse/Left").GetComponent<TweenAlpha>().to);
		// After a release with no new press, 2.5 seconds are enough for the fade to aim at 0.
		run.Host.Send(Info + "Browse", "OnPress", false);
		run.Host.Wait(2.5f);
		Assert.Equal(0f, Host.Find(Info + "Browse/Left").GetComponent<TweenAlpha>().to);
		run.NoErrors();
	}

	/// <summary>The rules of a training by level: its TP cost, its length, its speed-up price and its
	/// gain, collected when its time ends while the popup is closed (back still leaves then).</summary>
	[Theory]
	[InlineData(TrainingContent.hpsp, 0, 1, 10, 2, 10)]
	[InlineData(TrainingContent.hpsp, 3, 2, 810, 12, 25)]
	[InlineData(TrainingContent.str, 4, 2, 1440, 24, 4)]
	[InlineData(TrainingContent.agi, 1, 1, 90, 3, 2)]
	public void TrainingCostLengthAndGainFollowTheLevel(TrainingContent content, int level, int tp, int seconds, int gold, int gain)
	{
		var run = Saved(100);
		MonsterSheet kapre = MonsterCollection.Manager.monSheet[0];
		// All three levels are set, so whichever training a row tests starts at its level.
		kapre.hpspLevel = kapre.strLevel = kapre.agiLevel = level;
		Open(run, 3, "kapre");
		EngkantosInfoController info = InfoPopup;
		TrainingBtnController button = info.trainBtnController[(int)content];
		// Reads the sheet field that the tested training raises.
		Func<float> stat = () => content == TrainingContent.hpsp ? kapre.baseHealth : content == TrainingContent.str ? kapre.baseStr : kapre.baseAgi;
		float before = stat();
		button.OnClick();
		Assert.Equal(4 - tp, kapre.currentTP);
		// The length is compared to one decimal place. In the rows, hpsp at level 0 costs 1 TP, 10
		// s and 2 gold for +10; at level 3 it costs 2 TP, 810 s and 12 gold for +25.
		Assert.Equal(seconds, info.trainTimedEvents[0].TimeLength, 1);
		button.OnClick();
		Assert.Equal(100 - gold, Game.Manager.PlayerGold);
		// The popup is closed before the speed-up, so the gain must be collected with no info
		// shown.
		run.Host.Key(KeyCode.Escape);
		run.Host.Wait(1);
		info.trainTimedEvents[0].TimeSpeedUp();
		run.Host.Frames(1);
		Assert.Equal(gain, stat() - before);
		Assert.Equal(level + 1, content == TrainingContent.hpsp ? kapre.hpspLevel : content == TrainingContent.str ? kapre.strLevel : kapre.agiLevel);
		run.Host.Key(KeyCode.Escape);
		run.Host.Wait(1);
		Assert.Equal(MenuPage.main, run.Page);
		run.NoErrors();
	}

	[Fact]
	public void ReviveTimerCountsDownIsSavedReadBackAndEnds()
	{
		var run = Saved();
		var shown = new List<string>();
		// Records each timer report as "id reviving text".
		DeathMonitorController.Instance.reviveTimer += (id, text, reviving) => shown.Add(id + " " + reviving + " " + text);
		DeathMonitorController.Instance.RegisterDeadEngkanto(1);
		Game.Manager.LoadMenuScene();
		run.Host.Frames(2);
		// Creature 1's revive lasts 80 seconds, so two frames in, the countdown reads 1:19 or
		// 1:20.
		Assert.Matches(@"^1 True REVIVING\n00:01:(19|20)$", shown[shown.Count - 1]);
		string[] saved = SecurePrefs.GetString("DeadProgress").Split(',');
		// A DeadProgress record is "id,start,end|". The '|' is trimmed off the end time, and end
		// minus start is 80 seconds.
		Assert.InRange((DateTime.Parse(saved[2].TrimEnd('|')) - DateTime.Parse(saved[1])).TotalSeconds, 80, 81);
		run.NoErrors();
		Application.Quit();

		var next = run.Next().Started();
		shown.Clear();
		DeathMonitorController.Instance.reviveTimer += (id, text, reviving) => shown.Add(id + " " + reviving + " " + text);
		// Creature 0's revive ended a second ago, so it reports false at once.
		DeathMonitorController.Instance.LoadDeadEngkanto(0, DateTime.Now.AddSeconds(-120), DateTime.Now.AddSeconds(-1));
		next.Host.Frames(2);
		Assert.Contains("1 True REVIVING\n00:01:1", string.Join("|", shown));
		// The ended timer reports with an empty text, while creature 1 keeps counting.
		Assert.Contains("0 False ", shown);
		Application.Quit();
		// After the quit only creature 1's record remains.
		Assert.Single(SecurePrefs.GetString("DeadProgress").Split('|', StringSplitOptions.RemoveEmptyEntries));
		next.NoErrors();
	}

	[Fact]
	public void GameClockAddsUpIsSavedAndLoadedBack()
	{
		var run = Saved();
		run.Host.Wait(10);
		Application.Quit();
		// The saved clock counts the time spent starting up as well as the ten seconds waited.
		float first = SecurePrefs.GetFloat("GameTime");
		Assert.InRange(first, 12f, 13f);
		var next = run.Next();
		next.Host.Wait(1);
		// The next run continues from the saved value, so one second later it reads about first +
		// 1.
		Assert.InRange(TimerMonitor.Manager.gameTime, first + 0.9f, first + 1.1f);
		next.NoErrors();
	}

	[Fact]
	public void CountdownShowsHoursPastADay()
	{
		var run = new Run();
		var timer = new DeathTimedEvent();
		// The extra second absorbs the time taken before the reading, so the countdown shows 48
		// hours rather than wrapping at a day.
		timer.LoadTimeEvent(0, DateTime.Now, DateTime.Now.AddDays(2).AddSeconds(1));
		Assert.Equal("48:00:00", timer.CountdownTime);
	}
}
