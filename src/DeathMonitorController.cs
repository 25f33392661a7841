/*
 * Tracks revive countdowns for dead monsters and broadcasts them. Dead monsters are queued with
 * RegisterDeadEngkanto. On the next scene load, FinalizeRegistration turns each queued monster
 * into a timed event lasting 40 seconds per level and saves the list; saved events come back
 * through LoadDeadEngkanto. Each frame while enabled, it raises reviveTimer with every monster's
 * countdown text, and removing an event raises it once more with false so the buttons restore
 * their look.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeathMonitorController : Identity {
    public static DeathMonitorController Instance;
    private bool allowUpdate;

    private List<DeathTimedEvent> deathTimedEvents = new List<DeathTimedEvent>();
    private List<int> registeredEngkantos = new List<int>();

    public delegate void ReviveTimer(int id, string str, bool boo);
    public event ReviveTimer reviveTimer;

    public void Awake() {
        // The static instance is set in Awake; BattleSelectBtnController subscribes through it in
        // OnEnable.
        Instance = this;
    }

    public void OnEnable() {
        allowUpdate = true;
    }

    public void OnDisable() {
        allowUpdate = false;
    }

    public void Update() {
        if(allowUpdate) {
            for(int i = 0; i < deathTimedEvents.Count; i++) {
                if(reviveTimer != null) {
                    reviveTimer(deathTimedEvents[i].monsterID, "REVIVING\n" + deathTimedEvents[i].CountdownTime + string.Empty, true);
                }
            }
        }
    }

    public void OnApplicationQuit() {
        if(deathTimedEvents.Count > 0)
            SaveData.Manager.SaveDeadEngkantoProgress(deathTimedEvents);
        else
            SecurePrefs.DeleteKey("DeadProgress");
    }

    public void LoadDeadEngkanto(int i, System.DateTime s, System.DateTime e) {
        deathTimedEvents.Add(new DeathTimedEvent());
        deathTimedEvents[deathTimedEvents.Count - 1].LoadTimeEvent(i, s, e);
        deathTimedEvents[deathTimedEvents.Count - 1].timedCallback += timedCallback;
    }

    public void RegisterDeadEngkanto(int monsterID) {
        registeredEngkantos.Add(monsterID);
    }

    public void FinalizeRegistration() {
        for(int i = 0; i < registeredEngkantos.Count; i++) {
            deathTimedEvents.Add(new DeathTimedEvent());
            // For example, a level 5 monster waits 5 × 40 = 200 seconds.
            int seconds = MonsterCollection.Manager.monSheet[registeredEngkantos[i]].currentLevel * 40;
            deathTimedEvents[deathTimedEvents.Count - 1].RegisterTimeEvent(registeredEngkantos[i], seconds);
        }

        // Reuses the quit handler to save at once, or to delete the saved key when the list is
        // empty.
        OnApplicationQuit();
    }

    /// <summary>
    /// Costs 12 per level, summed over the monsters queued since the last reset; for example,
    /// levels 3 and 4 cost (3 + 4) × 12 = 84.
    /// </summary>
    public int ReviveCost {
        get {
            int totalLevel = 0;
            for(int i = 0; i < registeredEngkantos.Count; i++) {
                totalLevel += MonsterCollection.Manager.monSheet[registeredEngkantos[i]].currentLevel;
            }

            return (totalLevel * 12);
        }
    }

    public void TimedEventCompleted(DeathTimedEvent dte) {
        RemoveDeathTimedEvent(dte);
    }

    public void RemoveDeathTimedEvent(DeathTimedEvent dte) {
        if(reviveTimer != null) {
            // Raised before the event is removed, so listeners can clear the countdown for that
            // ID.
            reviveTimer(dte.monsterID, string.Empty, false);
        }

        dte.RemoveFromTimeMonitor();
        deathTimedEvents.Remove(dte);
    }

    public void timedCallback(DeathTimedEvent dte) {
        // Unsubscribes after the first callback; only events made by LoadDeadEngkanto are
        // subscribed.
        dte.timedCallback -= timedCallback;
    }

    public void EngkantosRevived() {
        registeredEngkantos = new List<int>();
    }

    public void OnLevelWasLoaded(int level) {
        FinalizeRegistration();
        // Empties the queue after finalizing, so each queued death becomes one timed event.
        registeredEngkantos = new List<int>();
    }
}
