// Page 8, the settings: the sound and music sliders (wired to the page as the scene's sliders are),
// the credits with their scroll bar, a back button on each panel and the Facebook button. The page
// is kept inactive in the scene until the menu shows its parts, so it wakes once the game is ready.
using UnityEngine;
using static SceneKit;

public static partial class MainGame
{
	static partial void BuildSettings()
	{
		var page = Obj("SettingsPage", MenuRoot, false);
		var settings = page.AddComponent<SettingsController>();
		settings.menuPage = MenuPage.settings;

		var panel = Obj("Panel", page);
		settings.settingsTweener = panel.AddComponent<TweenPosition>();
		settings.speechTweener = Obj<TweenScale>("Speech", page);
		settings.soundSlider = Slider("Sound", panel, page, "OnSoundChange");
		settings.musicSlider = Slider("Music", panel, page, "OnMusicChange");
		settings.backButton = Button("Back", panel, page, "UnTweenSettings", 0);
		Button("Credits", panel, page, "UnTweenSettings", 1);
		settings.facebookLogin = Button("Facebook", panel, page, "LoginFacebook").AddComponent<UISprite>();

		var credits = Obj("Credits", page);
		settings.creditsTweener = credits.AddComponent<TweenPosition>();
		Obj<UILabel>("Text", credits).text = "Credits";
		settings.scrollBar = Obj<UIScrollBar>("ScrollBar", credits);
		settings.backButton2 = Button("Back", credits, page, "UnTweenCredits", 0);

		foreach (UITweener t in new UITweener[] { settings.settingsTweener, settings.speechTweener, settings.creditsTweener }) t.enabled = false;
		MenuManager.partsList.Add(page);
	}

	/// <summary>A scene slider: a change sends method (with the value) to target.</summary>
	static UISlider Slider(string name, GameObject parent, GameObject target, string method)
	{
		var slider = Obj<UISlider>(name, parent);
		slider.eventReceiver = target;
		slider.functionName = method;
		return slider;
	}
}
