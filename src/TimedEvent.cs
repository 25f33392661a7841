/*
 * A wall-clock countdown registered with TimerMonitor.Manager, either as a duration in seconds
 * from now or from restored start and end times. It reports whether the end has passed, the time
 * left as text, and elapsed and total seconds. TimeSpeedUp moves the end to now.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TimedEvent {

	private DateTime startTime;
	private DateTime endTime;
	private bool isCompleted;
	
	public int SetTimedEvent{
		set {startTime = DateTime.Now;
			endTime = DateTime.Now.Add(new TimeSpan(0,0,value));
			TimerMonitor.Manager.RegisterTimeEvent(this);
		}
	}
	
	public void LoadTimedEvent(DateTime s, DateTime e){
			startTime = s;
			endTime = e;
			TimerMonitor.Manager.RegisterTimeEvent(this);
	}
	
	public  DateTime StartTime{
		get{return startTime;}
	}
	
	public DateTime EndTime{
		get{return endTime;}
	}
	
	public void TimeSpeedUp(){
		endTime = DateTime.Now;
	}
	
	public bool CheckTimedEvent{
		get {if(DateTime.Now >= endTime){return true;} return false;}
	}
	
	
	
	public bool IsCompleted{
		get {return isCompleted;}
		set {isCompleted = value;}
	}
	
	public string CountdownTime{
		get{if(endTime >= DateTime.Now){
			TimeSpan left = endTime.Subtract(DateTime.Now);
			// Hours stay whole past a day, e.g. 26 hours 5 minutes 9 seconds left shows as
			// 26:05:09.
			return ((int)left.TotalHours).ToString("00") + left.ToString(@"\:mm\:ss");
			}
			return string.Empty;
		}
	}
	
	public float CurrentTime{
		get{return (float)(TimeLength - endTime.Subtract(DateTime.Now).TotalSeconds);}
	}
	
	public float TimeLength{
		get{return (float)endTime.Subtract(startTime).TotalSeconds;}
	}
	
	public virtual void TimedEventCompleted(){
		TimerMonitor.Manager.UnRegisterTimeEvent(this);
	}
}
