/*
 * Keeps one running count of play time. Update adds each frame's delta, LoadGameTime adds the
 * stored total, and OnDestroy writes the total back through SecurePrefs. Every frame it also polls
 * the registered TimedEvent objects and calls TimedEventCompleted on each one whose
 * CheckTimedEvent is true.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TimerMonitor : MonoBehaviour {
	
	private static TimerMonitor manager;
	public static TimerMonitor Manager 
	{
		get { 
			// The instance is found in the scene or created from the TimerMonitorManager prefab,
			// and then cached.
			if(manager == null)
			{
				manager = (TimerMonitor) FindObjectOfType(typeof(TimerMonitor));
				
				if(manager == null)
				{
					
					manager = ((GameObject)Instantiate (Resources.Load("System/TimerMonitorManager", typeof(GameObject)) ) ).GetComponent<TimerMonitor>() ;
					manager.gameObject.name = "TimerMonitorManager";
					
					
				}	
			}
			return manager; 
		}
	}
	
	public float gameTime;
	
	public List<TimedEvent> timedEvents = new List<TimedEvent>();
	
	public void Awake ()
	{
	    // Kept across scene loads, so gameTime keeps counting through them.
	    DontDestroyOnLoad( gameObject );
			
		if(manager == null)
			manager = this;
	}
	
	public void OnApplicationQuit() 
	{
	}
	
	public void OnDisable()
	{
		
	}
	
	public void OnDestroy()
	{
		SaveGameTime();
	}
	
	public void SaveGameTime()
	{
		// Writes through SecurePrefs, and then PlayerPrefs.Save writes the pending prefs to disk.
		SecurePrefs.SetFloat("GameTime", gameTime);
		PlayerPrefs.Save();
	}
	
	public void LoadGameTime()
	{
		// Adds rather than assigns, so time counted before the call is kept, and calling it twice
		// adds the stored total twice.
		gameTime += SecurePrefs.GetFloat("GameTime");
	}
	// Update is called once per frame
	public void Update () 
	{
		gameTime += Time.deltaTime;
		
		// Walked backwards, so an event that unregisters itself on completing shifts no event
		// still to be checked this frame.
		for(int i = timedEvents.Count - 1; i >= 0; i--)
		{
			if(timedEvents[i].CheckTimedEvent)
			{
				timedEvents[i].TimedEventCompleted();
			}
		}
			
	}
	
	public void RegisterTimeEvent(TimedEvent te)
	{
		// There is no duplicate check, so an event added twice is polled twice each frame.
		timedEvents.Add(te);
	}
	
	public void UnRegisterTimeEvent(TimedEvent te)
	{
		if(timedEvents.Contains(te))
		{
			// Removes one occurrence only.
			timedEvents.Remove(te);
		}
	}
}
