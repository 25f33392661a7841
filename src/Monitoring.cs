/*
 * Holds stat-threshold watches on monsters and sends a message when a reported stat falls below
 * one of them. TaggedMonsters adds a MonsterActivity holding the threshold, a target object and a
 * method name. MonitorStats receives a monster's current value and fires each matching watch.
 * RemoveTaggedMonsters drops all watches for a given monster and stat, and the Activity singleton
 * owns the shared list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterActivity{

	public MonsterBase monBase;
	public StatActivityType monType;
	public int monitorValue;
	public GameObject callbackObject;
	public string callback;

	public void Initialize (MonsterBase mb, StatActivityType sat, int val, GameObject go, string call){
		this.monBase = mb;
		this.monType = sat;
		this.monitorValue = val;
		this.callbackObject = go;
		this.callback = call;
	}

	public void ExecuteCallback(){
		// Unity's null check is also true for a destroyed object, so a watch whose target is gone
		// sends nothing.
		if(this.callbackObject != null) {
			this.callbackObject.SendMessage (this.callback, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class Activity : MonoBehaviour {

	private static Activity manager;
	public List<MonsterActivity> monAct = new List<MonsterActivity>();
	
	public static Activity Manager {
		get {
			if(manager == null) {
				manager = (Activity)FindObjectOfType(typeof(Activity));
				if(manager == null) {
					manager = ((GameObject)Instantiate(Resources.Load ("System/ActivityManager", typeof(GameObject)))).GetComponent<Activity>();
					manager.gameObject.name = "ActivityManager";
				}
			}
			return manager;
		}
	}
	
	public void Awake () {
		if(manager == null){
			manager = this;
		}
	}

	/// <summary>
	/// Duplicates are not merged, and each added watch fires separately.
	/// </summary>
	public void TaggedMonsters (MonsterBase mb, StatActivityType sat, int val, GameObject go, string call){
		monAct.Add (new MonsterActivity());
		monAct[monAct.Count-1].Initialize (mb,sat,val, go, call);
	}

	public void RemoveTaggedMonsters (MonsterBase mb, StatActivityType sat) {
		// Walking backwards means a removal never shifts entries that have not yet been visited.
		for(int i = monAct.Count - 1 ; i >= 0 ; i--){
			if (monAct[i].monBase == mb && monAct[i].monType == sat) {
				monAct.Remove(monAct[i]);
			}
		}
	}

	public void MonitorStats (MonsterBase mb, StatActivityType sat, int val){
		bool hasExecute = false;
		for(int i = 0 ; i < monAct.Count ; i++){
			// Fires only strictly below the threshold: with monitorValue 30, a value of 25 fires
			// and a value of 30 does not. Watches stay registered after firing, so every later
			// report below 30 fires again.
			if (monAct[i].monBase == mb && monAct[i].monType == sat && monAct[i].monitorValue > val) {
				hasExecute = true;
				monAct[i].ExecuteCallback();
			}
		}
		if(hasExecute == false) {
			switch(sat){
				case StatActivityType.health :
					break;
				case StatActivityType.stamina :
					break;
				case StatActivityType.str :
					break;
				case StatActivityType.agi :
					break;
				case StatActivityType.exp :
					break;
			}
		}
	}
}
