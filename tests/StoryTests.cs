using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests
{
	static string Text(string path) { return Host.Find(path).GetComponent<UILabel>().text; }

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
		Assert.Equal(0.5f, Audio.Manager.soundVol);
		run.Host.Send("Menu/SettingsPage", "OnSoundChange", 0.3f);
		run.Host.Send("Menu/SettingsPage", "OnMusicChange", 0.8f);
		run.Host.Click("Menu/SettingsPage/Panel/Credits");
		run.Host.Wait(3);
		Assert.InRange(Host.Find("Menu/SettingsPage/Credits/ScrollBar").GetComponent<UIScrollBar>().scrollValue, 0.02f, 0.04f);
		Assert.Same(Host.Find("Menu/SettingsPage/Credits/Back"), Menu.Manager.currentBackButton);
		run.Host.Key(KeyCode.Escape);
		run.Host.Wait(1);
		Assert.Same(Host.Find("Menu/SettingsPage/Panel/Back"), Menu.Manager.currentBackButton);
		run.Host.Key(KeyCode.Escape);
		run.Host.Wait(1);
		Assert.Equal(MenuPage.main, run.Page);
		run.NoErrors();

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
		Assert.Equal(new[] { "Charge 0.5", "Victory 0.8" }, playing.Select(a => a.clip.name + " " + a.volume).OrderBy(s => s));
		Assert.Equal(2, tracks.Count(c => c.isAssigned));
		run.Host.Wait(1.1f);
		Assert.Equal(1, tracks.Count(c => c.isAssigned));
		Assert.Equal(new[] { "Victory" }, Audio.Manager.Soundtracks.Where(t => t.audioSource.Count > 0).Select(t => t.trackName));
		run.NoErrors();
	}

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
}
