using System;

/// <summary>
/// The revive timer of a fallen engkanto. When it ends, the death monitor removes it.
/// </summary>
[System.Serializable]
public class DeathTimedEvent : TimedEvent {
	public delegate void TimedCallback(DeathTimedEvent dte);
	public event TimedCallback timedCallback;
	public int monsterID;

	public void LoadTimeEvent(int mID, DateTime s, DateTime e){
		monsterID = mID;
		LoadTimedEvent(s, e);
	}

	public void RegisterTimeEvent(int mID, int t){
		monsterID = mID;
		SetTimedEvent = t;
	}

	public override void TimedEventCompleted(){
		if(timedCallback != null){
			timedCallback(this);
		}
		IsCompleted = true;
		DeathMonitorController.Instance.TimedEventCompleted(this);
	}

	public void RemoveFromTimeMonitor(){
		TimerMonitor.Manager.UnRegisterTimeEvent(this);
	}
}
