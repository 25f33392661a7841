/*
 * Drives a first run from the loading bar through the start page and intro, Escape to the main
 * page, then a quit request. The run that follows via Next() opens straight on the main page.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LoadingThenIntroOnTheFirstRunAndMainPageAfter()
	{
		var run = new Run();
		run.Host.Frames(10);
		Assert.InRange(Host.Find("Menu/StartPage/Loading/Bar").GetComponent<UISlider>().sliderValue, 0.1f, 0.9f);
		run.Host.Wait(2);
		Assert.Contains("page 0 (start)", run.Output.ToString());
		run.Host.Click("Menu/StartPage/Start");
		Assert.Equal(MenuPage.intro, run.Page);

		run.Host.Wait(95);
		Assert.Equal("Intro page 14", Host.Find("Menu/IntroPage/Background/Text").GetComponent<UILabel>().text);
		// Escape leaves the intro for the main page. The second Escape on the main page asks the
		// player to quit.
		run.Host.Key(KeyCode.Escape);
		run.Host.Wait(1);
		Assert.Equal(MenuPage.main, run.Page);
		run.Host.Key(KeyCode.Escape);
		Assert.True(Player.QuitRequested);
		run.NoErrors();

		var second = run.Next().Started();
		Assert.Equal(MenuPage.main, second.Page);
	}
}
