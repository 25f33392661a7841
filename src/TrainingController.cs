using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Groups a monster sheet with one timed event per trainable stat.
/// </summary>
public class TrainingMenu
{
	public MonsterSheet monSheet;
	public TimedEvent hpsp;
	public TimedEvent str;
	public TimedEvent agi;
}

/// <summary>
/// Runs the training page. It lists every collected monster as a selectable icon and shows the
/// chosen one's stats. It also keeps a list of timed training events, keyed by monster index and
/// stat. Update draws each event's progress and countdown for the displayed monster and raises
/// showTraining with none, ongoing or complete. Starting, finishing and speeding up training each
/// end by calling OnApplicationQuit, which saves the list or deletes the saved key when it is
/// empty.
/// </summary>
public class TrainingController : AddMenuController {
	
	/// <summary>
	/// Raised with a stat and its status so the matching training button can update.
	/// </summary>
	public delegate void ShowTraining(TrainingContent tc, TrainingStatus ts);
	public event ShowTraining showTraining;
	
	public UISprite image;
	public UILabel nameLabel, hpsp, str, agi, hpspTimerLabel, strTimerLabel, agiTimerLabel, trainingPoints;
	public UISlider hpspSlider, strSlider, agiSlider;
	public Transform rosterParent;

	private List<GameObject> roster = new List<GameObject>();
	/// <summary>
	/// Index into monSheet of the monster whose details are shown. TrainStatus, RemoveTrainStatus
	/// and SpeedUpTraining act on this monster.
	/// </summary>
	public int displayedMonID;
	
	/// <summary>
	/// Set only while this is the current menu page; it gates the per-frame refresh.
	/// </summary>
	public bool allowUpdate;
	
	/// <summary>
	/// Training events across all monsters; TrainStatus adds at most one per monster and stat.
	/// </summary>
	private List<TrainingTimedEvent> trainTimedEvents = new List<TrainingTimedEvent>();

	public override void MenuPageNotMatch()
	{
		ReleaseRoster();
		allowUpdate = false;
	}
	
	public override void MenuPageMatch()
	{
		// Builds the roster before the base page handling and only then enables updates.
		PopulateRoster();
		base.MenuPageMatch();
		allowUpdate = true;
	}
	
	public void PopulateRoster()
	{
		// Icons start at x -290 and step 220 right, so the third sits at 150.
		Vector3 offset = new Vector3(-290, -1.5f, 0);
		Vector3 incrementalOffset = new Vector3(220, 0, 0);
		
		for(int i = 0; i < MonsterCollection.Manager.monSheet.Count; i++)
		{	
			roster.Add(Resource.Manager.RequestObject("training_icon", rosterParent, string.Empty, true));
			roster[roster.Count-1].transform.localPosition = offset;
			roster[roster.Count-1].transform.localRotation = Quaternion.identity;
			roster[roster.Count-1].transform.localScale = new Vector3(1f,1f,1f);
			
			TrainingSelection ts = roster[roster.Count-1].GetComponent<TrainingSelection>();
			
			UICheckbox check = ts.GetComponent<UICheckbox>();
			// Only the first icon starts checked; sharing rosterParent as the radio root keeps a
			// single one checked.
			if(i == 0)
				check.isChecked = true;
			else
				check.isChecked = false;
			
			check.radioButtonRoot = rosterParent;
			// The icon's monsterID is its monSheet index, which DisplayStatusContent later
			// receives.
			ts.monsterID = i;
			ts.name = "training_icon";
			ts.monsterName = MonsterCollection.Manager.monSheet[i].name;
			ts.playerGivenName = MonsterCollection.Manager.monSheet[i].playerGivenName;
			ts.levelLabel.text = MonsterCollection.Manager.monSheet[i].currentLevel + string.Empty;
			ts.tc = this;
			ts.EnableSelection();
			
			offset += incrementalOffset;
		}
	}
	
	public void ReleaseRoster()
	{
		if(roster.Count > 0)
		{
			for(int i = 0; i<roster.Count; i++)
			{
				if(Resource.Manager != null)
					Resource.Manager.ReleaseObject(roster[i]);
			}
			// Clearing the list keeps the next PopulateRoster from appending to released entries.
			roster.Clear();
		}
	}
	
	public void DisplayStatusContent(int monsterID)
	{
		// Negative IDs are ignored.
		if(monsterID > -1)
		{
			displayedMonID = monsterID;
			// One flag per stat, in the order hpsp, str, agi. A flag stays 0 when the monster has
			// no event for that stat, and those stats are reported as none. Stats that do have
			// events are reported by Update.
			int[] trainingLog = new int[]{0, 0, 0};
			
			for(int i = 0; i < trainTimedEvents.Count; i++)
			{
				if(trainTimedEvents[i].monsterID == displayedMonID)
				{
					switch(trainTimedEvents[i].trainingContent)
					{
						case TrainingContent.hpsp:
							trainingLog[0] = 1;
							break;
						case TrainingContent.str:
							trainingLog[1] = 1;
							break;
						case TrainingContent.agi:
							trainingLog[2] = 1;
							break;
					}
				}
			}
			
			if(trainingLog[0] == 0 && showTraining != null)
				showTraining(TrainingContent.hpsp, TrainingStatus.none);
			
			if(trainingLog[1] == 0 && showTraining != null)
				showTraining(TrainingContent.str, TrainingStatus.none);
			
			if(trainingLog[2] == 0 && showTraining != null)
				showTraining(TrainingContent.agi, TrainingStatus.none);
			
			MonsterSheet mSheet = MonsterCollection.Manager.monSheet[monsterID];
			
			image.spriteName = mSheet.name;
			image.MakePixelPerfect();
			
			// Shows HP and SP at the current level as HP/SP.
			hpsp.text = mSheet.HP(mSheet.currentLevel) + string.Empty + "/" + mSheet.SP(mSheet.currentLevel) + string.Empty;
			
			str.text = mSheet.STR(mSheet.currentLevel) + string.Empty;
			
			agi.text = mSheet.AGI(mSheet.currentLevel) + string.Empty;
		}
	}
	
	void Update()
	{
		if(allowUpdate)
		{
			// Sliders and labels are reset every frame, so stats without an event for the
			// displayed monster show empty.
			hpspSlider.sliderValue = 
			strSlider.sliderValue =
			agiSlider.sliderValue = 0;
			
			hpspTimerLabel.text =
			strTimerLabel.text =
			agiTimerLabel.text = string.Empty;
			
			for(int i = 0; i < trainTimedEvents.Count; i++)
			{
				if(trainTimedEvents[i].monsterID == displayedMonID)
				{
					switch(trainTimedEvents[i].trainingContent)
					{
						case TrainingContent.hpsp:
							// Progress is CurrentTime over TimeLength.
							hpspSlider.sliderValue = trainTimedEvents[i].CurrentTime/trainTimedEvents[i].TimeLength;
							hpspTimerLabel.text = trainTimedEvents[i].CountdownTime;
							
							// Ongoing is raised every frame while the event runs and has countdown
							// text. Completion is reported through TimedEventCompleted instead.
							if(!trainTimedEvents[i].IsCompleted && trainTimedEvents[i].CountdownTime != string.Empty && showTraining != null)
								showTraining(TrainingContent.hpsp, TrainingStatus.ongoing);
						break;
						case TrainingContent.str:
							strSlider.sliderValue = trainTimedEvents[i].CurrentTime/trainTimedEvents[i].TimeLength;
							strTimerLabel.text = trainTimedEvents[i].CountdownTime;
							
							if(!trainTimedEvents[i].IsCompleted && trainTimedEvents[i].CountdownTime != string.Empty && showTraining != null)
								showTraining(TrainingContent.str, TrainingStatus.ongoing);
						break;
						case TrainingContent.agi:
							agiSlider.sliderValue = trainTimedEvents[i].CurrentTime/trainTimedEvents[i].TimeLength;
							agiTimerLabel.text = trainTimedEvents[i].CountdownTime;
							
							if(!trainTimedEvents[i].IsCompleted && trainTimedEvents[i].CountdownTime != string.Empty && showTraining != null)
								showTraining(TrainingContent.agi, TrainingStatus.ongoing);
						break;
					}
				}
			}
		}
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
	}
	
	public override void OnDisable()
	{
		base.OnDisable();
	}
	
	/// <summary>
	/// Also called directly after each training change to save the list; with no events, the saved
	/// key is removed.
	/// </summary>
	public void OnApplicationQuit()
	{
		if(trainTimedEvents.Count > 0)
		{
			SaveData.Manager.SaveTrainingProgress(trainTimedEvents);
		}
		else
		{
			SecurePrefs.DeleteKey("TrainingPageProgress");
		}
	}
	
	/// <summary>
	/// Rebuilds an event from its saved start and end times and subscribes to its callback.
	/// </summary>
	public void LoadSavedTraining(int i, TrainingContent tc, System.DateTime s, System.DateTime e)
	{
		trainTimedEvents.Add(new TrainingTimedEvent());
		trainTimedEvents[trainTimedEvents.Count -1].LoadTimeEvent(i, tc, s, e, this);
		trainTimedEvents[trainTimedEvents.Count -1].timedCallback += timedCallback;
	}
	
	public void TrainStatus(TrainingContent tc)
	{
		// One training point is spent only when a new event is made, not when this stat is already
		// training.
		if(MonsterCollection.Manager.monSheet[displayedMonID].currentTP > 0)
		{
			bool exist = false;
			for(int i = 0; i < trainTimedEvents.Count; i++)
			{
				if(trainTimedEvents[i].monsterID == displayedMonID && trainTimedEvents[i].trainingContent == tc)
					exist = true;
			}
			
			if(!exist)
			{
				MonsterCollection.Manager.monSheet[displayedMonID].currentTP -= 1;
				trainTimedEvents.Add(new TrainingTimedEvent());
				int level = 0;
				switch(tc)
				{
					case TrainingContent.hpsp:
						level = MonsterCollection.Manager.monSheet[displayedMonID].hpspLevel;
						break;
					case TrainingContent.str:
						level = MonsterCollection.Manager.monSheet[displayedMonID].strLevel;
						break;
					case TrainingContent.agi:
						level = MonsterCollection.Manager.monSheet[displayedMonID].agiLevel;
						break;
				}
				
				// Level 0 trains for 20. Otherwise the length is level*3000*(level*0.03), so level
				// 2 gives 360 and level 5 gives 2250.
				int timeLength = 20;
				if(level != 0)
					timeLength = Mathf.RoundToInt(level * 3000 * (level * .03f));
				
				trainTimedEvents[trainTimedEvents.Count -1].RegisterTimeEvent(displayedMonID, tc, timeLength, this);
				trainTimedEvents[trainTimedEvents.Count -1].timedCallback += timedCallback;
			}
		}
		// Saves whether or not an event was added.
		OnApplicationQuit();
	}
	
	public void TimedEventCompleted(TrainingTimedEvent tte)
	{
		if(displayedMonID == tte.monsterID && showTraining != null)
			showTraining(tte.trainingContent, TrainingStatus.complete);
	}
	
	/// <summary>
	/// Ends the displayed monster's event for the stat. It stops the monitoring, removes the event,
	/// raises that stat's level by one, refreshes the display and saves the monster data. The loop
	/// breaks right after removal, so the shifted list is not walked further.
	/// </summary>
	public void RemoveTrainStatus(TrainingContent tc)
	{
		for(int i = 0; i < trainTimedEvents.Count; i++)
		{
			if(trainTimedEvents[i].monsterID == displayedMonID && trainTimedEvents[i].trainingContent == tc)
			{
				trainTimedEvents[i].RemoveFromTimeMonitor();
				trainTimedEvents.Remove(trainTimedEvents[i]);
				
				switch(tc)
				{
					case TrainingContent.hpsp:
					MonsterCollection.Manager.monSheet[displayedMonID].hpspLevel += 1;
					break;
					case TrainingContent.str:
					MonsterCollection.Manager.monSheet[displayedMonID].strLevel += 1;
					break;
					case TrainingContent.agi:
					MonsterCollection.Manager.monSheet[displayedMonID].agiLevel += 1;
					break;
				}
				
				DisplayStatusContent(displayedMonID);
				
				SaveData.Manager.SaveMonsterData();

				break;
			}
		}
		OnApplicationQuit();
	}
	
	/// <summary>
	/// Stat recorded when the speed-up popup opened; SpeedUpTraining looks it up for the displayed
	/// monster.
	/// </summary>
	private TrainingContent speedUpTc;
	
	public void SpeedUpTraining()
	{
		for(int i = 0; i < trainTimedEvents.Count; i++)
		{
			if(trainTimedEvents[i].monsterID == displayedMonID && trainTimedEvents[i].trainingContent == speedUpTc)
			{
				trainTimedEvents[i].TimeSpeedUp();	
				break;
			}
		}
		OnApplicationQuit();
	}
	
	/// <summary>
	/// Unsubscribes from the event that fired, so each event triggers this once, then closes the
	/// popup.
	/// </summary>
	public void timedCallback(TrainingTimedEvent tte)
	{
		tte.timedCallback -= timedCallback;
		
		CloseSpeedPopup();
	}
	
	public GameObject speedPopUp;
	/// <summary>
	/// Keeps the popup from reopening until ShowEffects runs after it closes.
	/// </summary>
	private bool popupHasPlayed;
	
	public void ShowSpeedPopup(TrainingContent tc)
	{
		if(!popupHasPlayed)
		{
			speedPopUp.SendMessage("Play", true, SendMessageOptions.DontRequireReceiver);
			Menu.Manager.ShowEffects(false);
			
			speedUpTc = tc;
			popupHasPlayed = true;
		}
	}
	
	public void CloseSpeedPopup()
	{
		// The popup plays backwards and, when its tween ends, calls ShowEffects here by name.
		speedPopUp.SendMessage("Play", false, SendMessageOptions.DontRequireReceiver);
		speedPopUp.GetComponent<UITweener>().eventReceiver = gameObject;
		speedPopUp.GetComponent<UITweener>().callWhenFinished = "ShowEffects";
	}
	
	public void ShowEffects()
	{
		popupHasPlayed = false;
		// Clearing the receiver stops later popup tweens from calling ShowEffects again.
		speedPopUp.GetComponent<UITweener>().eventReceiver = null;
		speedPopUp.GetComponent<UITweener>().callWhenFinished = string.Empty;
		Menu.Manager.ShowEffects(true);
	}
}
