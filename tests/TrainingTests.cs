using System.Linq;
using UnityEngine;
using Xunit;
using static Run;

public class TrainingTests
{
	const string Page = "Menu/Training/";

	/// <summary>A save with kapre (level 3, 4 TP) and tikbalang (level 2, 2 TP), the tutorials done.</summary>
	static Run Saved()
	{
		var run = new Run();
		Host.Pref("MonstersInfo", "1,kapre,kapre,3,1000,120,80,12,8,4,0,0,0|2,tikbalang,tikbalang,2,500,100,90,10,14,2,0,0,0|");
		Host.Pref("IntroIsDone", "1");
		Host.Pref("TutorialProgress", "2");
		return run;
	}

	/// <summary>Past the start, the menu bar's Training button opens the page.</summary>
	static Run Opened(Run run)
	{
		run.Started().Host.Wait(1);
		run.Host.Click("Menu/MenuBar/Training");
		run.Host.Wait(1);
		return run;
	}

	/// <summary>A click on the roster's icon of the collection's i-th creature.</summary>
	static void Pick(Run run, int i)
	{
		Host.Find(Page + "Roster").GetComponentsInChildren<TrainingSelection>()[i].SendMessage("OnClick");
		run.Host.Frames(1);
	}

	[Fact]
	public void TrainingPageStartsATrainingSpeedsItUpCollectsItAndResumesAfterAQuit()
	{
		var run = Opened(Saved());
		Assert.Equal(MenuPage.training, run.Page);
		Assert.Equal("kapre", Host.Find(Page + "Image").GetComponent<UISprite>().spriteName);
		Pick(run, 1);
		Assert.Equal("tikbalang", Host.Find(Page + "Image").GetComponent<UISprite>().spriteName);
		run.Host.Click(Page + "Str/Button");
		run.Host.Wait(1);
		Assert.Equal(1, MonsterCollection.Manager.monSheet[1].currentTP);
		Assert.Matches("^00:00:1[89]$", Text(Page + "Str/Timer"));
		run.Host.Click(Page + "Str/Button");
		run.Host.Click(Page + "SpeedPopup/SpeedUp");
		run.Host.Frames(1);
		Assert.Equal("COMPLETE!", Text(Page + "Str/Button/Label"));
		run.Host.Click(Page + "Str/Button");
		Assert.Contains("2,tikbalang,tikbalang,2,500,100,90,17,14,1,0,1,0|", SecurePrefs.GetString("MonstersInfo"));

		run.Host.Click(Page + "Agi/Button");
		run.NoErrors();
		Application.Quit();
		var next = Opened(run.Next());
		Pick(next, 1);
		Assert.Matches("^00:00:1[5-9]$", Text(Page + "Agi/Timer"));
		Assert.Empty(Menu.Manager.trainingController.trainTimedEvents);
		next.NoErrors();
	}

	/// <summary>The page saves each change at once, so a quit away from it (on a map) keeps them: a
	/// sped-up training comes back complete, a collected one does not come back.</summary>
	[Fact]
	public void TrainingPageKeepsItsTrainingsThroughAQuitOnAMap()
	{
		var run = Opened(Saved());
		run.Host.Click(Page + "Str/Button");
		run.Host.Click(Page + "Str/Button");
		run.Host.Click(Page + "SpeedPopup/SpeedUp");
		for (int i = 0; i < 2; i++)
		{
			run.Host.Click("Menu/MainPage/Options/Story");
			run.Host.Wait(1.5f);
			run.Host.Click("Menu/StoryPage/Panel/Luzon");
			Application.Quit();
			run = Opened(run.Next());
			Assert.Equal(i == 0 ? "COMPLETE!" : "TRAIN", Text(Page + "Str/Button/Label"));
			if (i == 0) run.Host.Click(Page + "Str/Button");
		}
		Assert.Equal(12 + 7, MonsterCollection.Manager.monSheet[0].baseStr);
		run.NoErrors();
	}

	/// <summary>The page's own rules by training level: 20 s at level 0, else 90·L² s; a flat gain of
	/// 25 hp and sp, or 7 str or agi; the level rises by one.</summary>
	[Theory]
	[InlineData(TrainingContent.hpsp, 0, 20, 25)]
	[InlineData(TrainingContent.str, 2, 360, 7)]
	[InlineData(TrainingContent.agi, 5, 2250, 7)]
	public void TrainingPageLengthAndGainFollowTheLevel(TrainingContent content, int level, int seconds, int gain)
	{
		var run = Opened(Saved());
		MonsterSheet kapre = MonsterCollection.Manager.monSheet[0];
		System.Func<float> stat = () => content == TrainingContent.hpsp ? kapre.baseStamina : content == TrainingContent.str ? kapre.baseStr : kapre.baseAgi;
		System.Func<int> trained = () => content == TrainingContent.hpsp ? kapre.hpspLevel : content == TrainingContent.str ? kapre.strLevel : kapre.agiLevel;
		kapre.hpspLevel = kapre.strLevel = kapre.agiLevel = level;
		float before = stat();
		string button = Page + new[] { "Hpsp", "Str", "Agi" }[(int)content] + "/Button";
		run.Host.Click(button);
		Assert.Equal(seconds, TimerMonitor.Manager.timedEvents.Last().TimeLength, 1);
		run.Host.Click(button);
		run.Host.Click(Page + "SpeedPopup/SpeedUp");
		run.Host.Frames(1);
		run.Host.Click(button);
		Assert.Equal(gain, stat() - before);
		Assert.Equal(level + 1, trained());
		run.NoErrors();
	}
}
