/*
 * A timed training session for one monster, either started from a duration or restored from saved
 * times, with both paths registering with TimerMonitor through the base class. Completion raises
 * timedCallback, marks the event done and notifies the TrainingController. RemoveFromTimeMonitor
 * unregisters it and applies a fixed gain to the monster sheet: 25 to health and stamina, or 7 to
 * strength or agility.
 */
using UnityEngine;
using System;
 
[System.Serializable]
public class TrainingTimedEvent : TimedEvent {
	public delegate void TimedCallback(TrainingTimedEvent tte);
	public event TimedCallback timedCallback;
	public int monsterID;
	public TrainingContent trainingContent;
	public TrainingController trainingController;
	
	public void LoadTimeEvent(int mID, TrainingContent tc, DateTime s, DateTime e, TrainingController tcon){
		monsterID = mID;
		LoadTimedEvent(s , e);
		trainingContent = tc;
		trainingController = tcon;
	}
	
	public void RegisterTimeEvent(int mID, TrainingContent tc, int t, TrainingController tcon ){
		monsterID = mID;
		SetTimedEvent = t;
		trainingContent = tc;
		trainingController = tcon;
	}
	
	public override void TimedEventCompleted(){
		if(timedCallback != null){
			timedCallback(this);
		}
		IsCompleted = true;
		trainingController.TimedEventCompleted(this);
	}
	
	public void RemoveFromTimeMonitor(){
		TimerMonitor.Manager.UnRegisterTimeEvent(this);
		switch(trainingContent){
		case TrainingContent.hpsp:
			MonsterCollection.Manager.monSheet[monsterID].baseHealth += 25;
			MonsterCollection.Manager.monSheet[monsterID].baseStamina += 25;
			break;
		case TrainingContent.str:
			MonsterCollection.Manager.monSheet[monsterID].baseStr += 7;
			break;
		case TrainingContent.agi:
			MonsterCollection.Manager.monSheet[monsterID].baseAgi += 7;
			break;
		}
	}
}
