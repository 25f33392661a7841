/*
 * Serializable mission data: unlock group, status, gold and experience rewards, presentation
 * settings, and the enemy and guest parties, each with three named slots.
 */
using System;

[Serializable]
public class MissionSheet {
    public string missionTitle;
    public int groupUnlocked;
    public StageStatus status;

    public int goldReward;
    public int expReward;

    public string description;
    public string background = "Volcano";
    public bool hasDialogue;
    public bool ignoreModelSize;
    public EnemyPartyList enemyParty;
    public GuestPartyList guestParty;
    /// <summary>
    /// Defaults to 1 unless it is set in serialized data.
    /// </summary>
    public float aiDifficulty = 1;

 
}

[Serializable]
public class EnemyPartyList {
    public string middle;
    public string bottom;
    public string top;
    /// <summary>
    /// Each slot level defaults to 1.
    /// </summary>
    public int middleLevel = 1;
    public int bottomLevel = 1;
    public int topLevel = 1;
}

[Serializable]
public class GuestPartyList {
    public string middle;
    public string bottom;
    public string top;
    public int middleLevel = 1;
    public int bottomLevel = 1;
    public int topLevel = 1;
}
