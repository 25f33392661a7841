// Page 4, the training page (the menu bar's Training button, open once the tutorials are done): the
// roster of captured engkantos (pooled "training_icon" cells), the chosen one's picture and stats,
// a row per stat (hp/sp, str, agi) with its bar, its countdown and its button (TrainingBtn for hp/sp
// and str, TrainingButtons, the same class under another name, for agi) that starts a training,
// opens the speed-up popup while it runs and collects it once complete; the speed-up popup; back.
using UnityEngine;
using static SceneKit;

public static partial class MainGame
{
	static partial void BuildTraining()
	{
		Sheets.Pooled<TrainingSelection>("training_icon", 3, icon =>
		{
			GameObject go = icon.gameObject;
			go.AddComponent<BoxCollider>();
			Obj<UISprite>("Bg", go);
			Obj<UISprite>("Frame", go);
			var check = go.AddComponent<UICheckbox>();
			check.startsChecked = false;
			check.checkSprite = Obj<UISprite>("Check", go);
			icon.levelLabel = Obj<UILabel>("Level", go);
		});

		var page = Obj<TrainingController>("Training", MenuRoot);
		GameObject go = page.gameObject;
		page.menuPage = MenuPage.training;
		page.image = Obj<UISprite>("Image", go);
		page.nameLabel = Obj<UILabel>("Name", go);
		page.trainingPoints = Obj<UILabel>("TrainingPoints", go);
		page.rosterParent = Obj("Roster", go).transform;
		page.hpsp = StatRow<TrainingBtn>("Hpsp", page, TrainingContent.hpsp, out page.hpspSlider, out page.hpspTimerLabel);
		page.str = StatRow<TrainingBtn>("Str", page, TrainingContent.str, out page.strSlider, out page.strTimerLabel);
		page.agi = StatRow<TrainingButtons>("Agi", page, TrainingContent.agi, out page.agiSlider, out page.agiTimerLabel);

		var popup = Obj<TweenScale>("SpeedPopup", go);
		popup.enabled = false;
		page.speedPopUp = popup.gameObject;
		Obj<UILabel>("Text", page.speedPopUp).text = "speed up the training?";
		Button("SpeedUp", page.speedPopUp, go, "SpeedUpTraining");
		Button("Close", page.speedPopUp, go, "CloseSpeedPopup");

		page.backButton = Button("Back", go, MenuRoot, "ChangePage", 1);
		MenuManager.partsList.Add(go);
	}

	/// <summary>A stat's row: its value, its bar and countdown, and its button (a sprite and a label
	/// of its own, beside the stat's icon).</summary>
	static UILabel StatRow<T>(string name, TrainingController page, TrainingContent content, out UISlider bar, out UILabel timer) where T : Component
	{
		var row = Obj(name, page.gameObject);
		UILabel stat = Obj<UILabel>("Stat", row);
		bar = Obj<UISlider>("Bar", row);
		timer = Obj<UILabel>("Timer", row);
		UISprite icon = Obj<UISprite>("Icon", row);
		var button = Obj("Button", row);
		button.AddComponent<BoxCollider>();
		Obj<UISprite>("Sprite", button);
		Obj<UILabel>("Label", button).text = "TRAIN";
		Component c = button.AddComponent<T>();
		if (c is TrainingBtn btn) { btn.trainingContent = content; btn.trainingController = page; btn.relativeIcon = icon; }
		if (c is TrainingButtons buttons) { buttons.trainingContent = content; buttons.trainingController = page; buttons.relativeIcon = icon; }
		return stat;
	}
}
