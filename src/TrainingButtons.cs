/*
 * Represents a training button for one stat. It changes its sprite, label and icon when the
 * controller's showTraining event reports that stat's status. Clicks call the controller method
 * that matches the last status reported.
 */
using UnityEngine;

public class TrainingButtons : Identity
{
	public TrainingContent trainingContent;
	
	public TrainingController trainingController;
	
	private UISprite btnSprite;
	private UILabel btnLabel;
	private string defaultName;
	
	public UISprite relativeIcon;
	
	private TrainingStatus currentStatus;
	
	public void Awake()
	{
		base.Awake();
		// The first UISprite and UILabel among the children are used. The label's starting text is
		// kept for the idle state.
		btnSprite = GetComponentInChildren<UISprite>();
		btnLabel = GetComponentInChildren<UILabel>();
		defaultName = btnLabel.text;
	}
	
	public override void RegisterThis() {
		base.RegisterThis();
		if(trainingController != null) trainingController.showTraining += showTraining;
	}
	
	public override void UnregisterThis() {
		base.UnregisterThis();
		if(trainingController != null) trainingController.showTraining -= showTraining;
	}
	
	public void showTraining(TrainingContent tc, TrainingStatus ts)
	{
		// Only updates for this button's training content apply. The status is stored for OnClick.
		if(trainingContent == tc) {
			currentStatus = ts;
			
			switch(ts)
			{
			// Idle state: opaque blank button with its default label and the stat's icon.
			case TrainingStatus.none:
				btnSprite.spriteName = "button-blank";
				btnSprite.alpha = 1;
				btnLabel.text = defaultName;
				
				relativeIcon.alpha = 1;
				switch(tc)
				{
				case TrainingContent.hpsp:
					relativeIcon.spriteName = "train-vit-int";
					break;
				case TrainingContent.str:
					relativeIcon.spriteName = "train-str";
					break;
				case TrainingContent.agi:
					relativeIcon.spriteName = "train-agi";
					break;
				}
				break;
			// Ongoing state: speed-up sprite, empty label and the stat icon at half alpha.
			case TrainingStatus.ongoing:
				btnSprite.spriteName = "SPEEDUP";
				btnLabel.text = string.Empty;

				relativeIcon.alpha = 0.5f;
				switch(tc)
				{
				case TrainingContent.hpsp:
					relativeIcon.spriteName = "train-vit-int";
					break;
				case TrainingContent.str:
					relativeIcon.spriteName = "train-str";
					break;
				case TrainingContent.agi:
					relativeIcon.spriteName = "train-agi";
					break;
				}
				break;
			// Complete state: half-alpha button, "COMPLETE!" text and a confirmation icon that is
			// the same for every stat.
			case TrainingStatus.complete:
				btnSprite.spriteName = "button-blank";
				btnSprite.alpha = 0.5f;
				btnLabel.text = "COMPLETE!";
				
				relativeIcon.alpha = 1;
				relativeIcon.spriteName = "button-YES";
				break;
			}
		}
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
	}
	
	/// <summary>
	/// Each click triggers the controller action matching the cached status: train, speed up or
	/// remove.
	/// </summary>
	public void OnClick()
	{
		if(trainingController != null)
		{
			if(currentStatus == TrainingStatus.none)
				trainingController.TrainStatus(trainingContent);

			if(currentStatus == TrainingStatus.ongoing)
				trainingController.ShowSpeedPopup(trainingContent);
			
			if(currentStatus == TrainingStatus.complete)
				trainingController.RemoveTrainStatus(trainingContent);
		}
	}
}
