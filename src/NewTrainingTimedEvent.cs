/*
 * A timed training session for one monster. It is either started fresh from a duration in seconds
 * or restored from saved start and end times, and the base class registers it with TimerMonitor in
 * both cases. On completion it raises timedCallback while IsCompleted is still false, then marks
 * itself done and notifies its EngkantosInfoController. RemoveFromTimeMonitor unregisters it and
 * adds level-scaled gains to the monster's sheet.
 */
using UnityEngine;
using System;
 
[System.Serializable]
public class NewTrainingTimedEvent : TimedEvent {
	public delegate void TimedCallback(NewTrainingTimedEvent tte);
	public event TimedCallback timedCallback;
	public int monsterID;
	public TrainingContent trainingContent;
	public EngkantosInfoController engkantoInfoController;
	
	public void LoadTimeEvent(int mID, TrainingContent tc, DateTime s, DateTime e, EngkantosInfoController econ){
		monsterID = mID;
		LoadTimedEvent(s , e);
		trainingContent = tc;
		engkantoInfoController = econ;
	}
	
	public void RegisterTimeEvent(int mID, TrainingContent tc, int t, EngkantosInfoController econ ){
		monsterID = mID;
		SetTimedEvent = t;
		trainingContent = tc;
		engkantoInfoController = econ;
	}
	
	public override void TimedEventCompleted(){
		if(timedCallback != null){
			timedCallback(this);
		}
		IsCompleted = true;
		engkantoInfoController.TimedEventCompleted(this);
	}
	
	public void RemoveFromTimeMonitor(){
		TimerMonitor.Manager.UnRegisterTimeEvent(this);
		MonsterSheet ms = MonsterCollection.Manager.monSheet[monsterID];
		switch(trainingContent){
		case TrainingContent.hpsp:
			// Gains grow with level, e.g. hpspLevel 2 adds 10 + 2 * 5 = 20 to both health and
			// stamina.
			ms.baseHealth += (10 + ms.hpspLevel * 5);
			ms.baseStamina += (10 + ms.hpspLevel * 5);
			break;
		case TrainingContent.str:
			ms.baseStr += (1 + Mathf.RoundToInt(ms.strLevel * .7f));
			break;
		case TrainingContent.agi:
			ms.baseAgi += (1 + Mathf.RoundToInt(ms.agiLevel * .7f));
			break;
		}
	}
}
