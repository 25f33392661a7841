using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Drives the monster info popup: stats, four skill slots, and three timed training slots kept per
/// monster in trainTimedEvents.
/// </summary>
public class EngkantosInfoController : AddMenuController                        //Controller for EngKantosInfo PopupUI
{
    public delegate void ShowTraining(TrainingContent tc, TrainingStatus ts);
    public event ShowTraining showTraining;

    public GameObject skillsTab, trainingTab;                                   //Reference to the tab Ui of the PopupUI (Skills/Training)
    public GameObject skillsTabBtn, trainingTabBtn;                             //Reference to the tab buttons

    public UILabel trainingPoints;                                              //Display how much Training Points a monster has
    public UILabel exp, hp, sp, str, agi;
    public UISprite sprite;
    public UILabel name;
    public UILabel level;
    public UILabel description;

    public bool isTraining;

    public SkillsInfo[]             skillsInfo;                                 //Information on the skills a monster has available
    public TrainingBtnController[]  trainBtnController;                         //Stat buttons [0 => hp/sp, 1 => str, 2 => agi]
    private MonsterSheet            monSheet;

    public bool isDisplayTimer;
    public int  displayedMonID = -1;

    public List<NewTrainingTimedEvent> trainTimedEvents = new List<NewTrainingTimedEvent>();

    /// <summary>
    /// The bool picks the opening tab: true opens Training, false opens Skills. Sending both
    /// OnClick and Set makes the tab button switch the panel and also show itself as checked.
    /// </summary>
    public void Initialize(int i, bool boo)                                     //Initialize PopupUI with monster information
    {
        if(backButton != null)                                   //Store backButton to be remembered later,
            Menu.Manager.currentBackButton = backButton;                            //useful for searching back through

        LoadMonsterInfo(i);

        if(boo)
        {
            trainingTabBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            trainingTabBtn.SendMessage("Set", true, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            skillsTabBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            skillsTabBtn.SendMessage("Set", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// The index must be valid in MonsterCollection.Manager.monSheet. Stats are read at the
    /// monster's current level.
    /// </summary>
    public void LoadMonsterInfo(int i)                                          //Find monster & load skills information/button state
    {
        displayedMonID  = i;
        monSheet        = MonsterCollection.Manager.monSheet[i];
        int currentLevel = monSheet.currentLevel;

        exp.text     = "exp   " + monSheet.currentXP + "/" + MonsterCollection.Manager.ComputedExpGoal(currentLevel);
        hp.text      = "hp   "  + monSheet.HP(currentLevel);
        sp.text      = "sp   "  + monSheet.SP(currentLevel);
        str.text     = "str   " + monSheet.STR(currentLevel);
        agi.text     = "agi   " + monSheet.AGI(currentLevel);

        trainingPoints.text = "Training Points: " + monSheet.currentTP;

        sprite.spriteName   = monSheet.name;                                    //Put UI information
        name.text           = Language.Manager.Localize(monSheet.name);
        level.text          = "level " + currentLevel;
        Language.Manager.Localize(monSheet.name + "_desc", description, "HighTower");

        // Exactly four skill slots are filled, so the sorted list must hold at least four entries
        // or this throws.
        var sortedSkills    = Skills.Manager.SortSkillsByLevel(monSheet.skillList); //Sort pased on skill level
        skillsInfo[0].Initialize(sortedSkills[0], monSheet);
        skillsInfo[1].Initialize(sortedSkills[1], monSheet);
        skillsInfo[2].Initialize(sortedSkills[2], monSheet);
        skillsInfo[3].Initialize(sortedSkills[3], monSheet);

        // This must run after the stat labels are set, since the training buttons reuse the hp,
        // sp, str and agi label text.
        InitializeTraining();
    }

    public void SelectTab(int i){                                               //Delegate for the Tab buttons
        // Tab 0 is Skills; any other index shows Training.
        SetSelectedTab(i == 0? true: false);
    }

    public void SetSelectedTab(bool boo){
        skillsTab.SetActive(boo);
        trainingTab.SetActive(!boo);
        // isTraining follows the visible tab, so a later Initialize can reopen the same tab.
        isTraining = trainingTab.activeSelf;
    }

    public void InitializeTraining()
    {
        trainBtnController[0].UpdateStat(hp.text, sp.text, ComputeTrainingCost(TrainingContent.hpsp), ComputeSpeedCost(TrainingContent.hpsp));
        trainBtnController[1].UpdateStat(str.text, string.Empty, ComputeTrainingCost(TrainingContent.str), ComputeSpeedCost(TrainingContent.str));
        trainBtnController[2].UpdateStat(agi.text, string.Empty, ComputeTrainingCost(TrainingContent.agi), ComputeSpeedCost(TrainingContent.agi));

        // One slot per training button in the same order: 0 for hp/sp, 1 for str, 2 for agi. A
        // value of 1 means a timer for the displayed monster is already running.
        int[] trainFlag = new int[3];                                           //Flag for which training has already began

        for(int i = 0; i < trainTimedEvents.Count; i++)                         //Flag each training content that has been started
        {
            if(trainTimedEvents[i].monsterID == displayedMonID)
            {
                switch(trainTimedEvents[i].trainingContent)
                {
                    case TrainingContent.hpsp : trainFlag[0] = 1; break;
                    case TrainingContent.str  : trainFlag[1] = 1; break;
                    case TrainingContent.agi  : trainFlag[2] = 1; break;
                }
            }
        }

        if(trainFlag[0] == 0) trainBtnController[0].SuggestTraining();          //If the training flag was not flagged,
        else    trainBtnController[0].ResumeTraining();                         //then suggest training, else resume

        if(trainFlag[1] == 0) trainBtnController[1].SuggestTraining();          //If the training flag was not flagged,
        else    trainBtnController[1].ResumeTraining();                         //then suggest training, else resume

        if(trainFlag[2] == 0) trainBtnController[2].SuggestTraining();          //If the training flag was not flagged,
        else    trainBtnController[2].ResumeTraining();                         //then suggest training, else resume

        // This turns on the per-frame timer refresh in Update.
        isDisplayTimer = true;
    }

    //For every 3 counts, an additional TP will be added to your tally
    public int ComputeTrainingCost(TrainingContent tContent)
    {
        int trainCost = 1;
        switch(tContent)
        {
            case TrainingContent.hpsp   : trainCost += Mathf.RoundToInt(monSheet.hpspLevel / 3); break;
            case TrainingContent.str    : trainCost += Mathf.RoundToInt(monSheet.strLevel / 3); break;
            case TrainingContent.agi    : trainCost += Mathf.RoundToInt(monSheet.agiLevel / 3); break;
        }
        return trainCost;
    }

    //Formula for speedCost being 3 * 2^n, where n is the training level
    //If we were to graph the plot points with speedCost (y) and elapsed Real Time (x)
    //It would make a geometric sequence curve, where the distance between plot points
    //would get further in distance as n increases.
    public int ComputeSpeedCost(TrainingContent tContent)
    {
        int speedCost = 0;
        switch(tContent)
        {
            case TrainingContent.hpsp   : speedCost = Mathf.RoundToInt(3*Mathf.Pow(2,(monSheet.hpspLevel-1))); break;
            case TrainingContent.str    : speedCost = Mathf.RoundToInt(3*Mathf.Pow(2,(monSheet.strLevel-1))); break;
            case TrainingContent.agi    : speedCost = Mathf.RoundToInt(3*Mathf.Pow(2,(monSheet.agiLevel-1))); break;
        }
        return speedCost;
    }

    /// <summary>
    /// An empty list removes the saved key, so finished timers don't come back on the next load.
    /// Other methods also call this to save right away.
    /// </summary>
    public void OnApplicationQuit()                                             //Save training progress
    {
        if(trainTimedEvents.Count > 0)
            SaveData.Manager.SaveTrainingProgress(trainTimedEvents);
        else
            SecurePrefs.DeleteKey("TrainingProgress");
    }

    /// <summary>
    /// This rebuilds a timer from saved start and end times. It is subscribed the same way as in
    /// BeginTraining.
    /// </summary>
    public void LoadSavedTraining(int i, TrainingContent tc, System.DateTime s, System.DateTime e)
    {
        trainTimedEvents.Add(new NewTrainingTimedEvent());
        trainTimedEvents[trainTimedEvents.Count-1].LoadTimeEvent(i, tc, s, e, this);
        trainTimedEvents[trainTimedEvents.Count-1].timedCallback += timedCallback;
    }

    /// <summary>
    /// Speeds up only the first matching timer for the displayed monster. Nothing happens if no
    /// timer matches.
    /// </summary>
    public void CompleteTraining(TrainingContent trainContent)                  //Delegated from TrainingBtnController.cs
    {
        for(int i = 0; i < trainTimedEvents.Count; i++)
        {
            if(trainTimedEvents[i].monsterID == displayedMonID &&
               trainTimedEvents[i].trainingContent == trainContent)
            {
                trainTimedEvents[i].TimeSpeedUp();
                break;
            }
        }
    }

    //Called by NewTrainingTimedEvent.cs
    public void TimedEventCompleted(NewTrainingTimedEvent tte)
    {
        // Completion can arrive before any monster was shown, so monster 0 is loaded first to give
        // monSheet and the buttons something to work with.
        if(monSheet == null)
        {
            LoadMonsterInfo(0);
        }

        // Only the monster on screen has its button reset; every finished timer raises its own
        // monster's stat.
        if(displayedMonID == tte.monsterID)
        {
            switch(tte.trainingContent)
            {
                case TrainingContent.hpsp   : trainBtnController[0].SuggestTraining(); break;
                case TrainingContent.str    : trainBtnController[1].SuggestTraining(); break;
                case TrainingContent.agi    : trainBtnController[2].SuggestTraining(); break;
            }
        }
        RemoveTrainStatus(tte.trainingContent, tte.monsterID);
    }

    public void RemoveTrainStatus(TrainingContent tc, int id)
    {
        for(int i = 0; i < trainTimedEvents.Count; i++)
        {
            if(trainTimedEvents[i].monsterID == id &&
               trainTimedEvents[i].trainingContent == tc)
            {
                trainTimedEvents[i].RemoveFromTimeMonitor();
                // The loop breaks right after removal, so changing the list while looping through
                // it does no harm.
                trainTimedEvents.Remove(trainTimedEvents[i]);

                MonsterSheet trainedSheet = MonsterCollection.Manager.monSheet[id];
                switch(tc)
                {
                    case TrainingContent.hpsp   : trainedSheet.hpspLevel++; break;
                    case TrainingContent.str    : trainedSheet.strLevel++;  break;
                    case TrainingContent.agi    : trainedSheet.agiLevel++;  break;
                }

                // Reloading after the level bump refreshes costs and button state; the tab and the
                // back button stay as they are, also when the popup is hidden.
                LoadMonsterInfo(displayedMonID);
                SaveData.Manager.SaveMonsterData();
                OnApplicationQuit();
                break;
            }
        }
    }

    public void timedCallback(NewTrainingTimedEvent tte)
    {
        tte.timedCallback -= timedCallback;
    }

    public bool BeginTraining(TrainingContent tc, int trainCost)                //Begin training if possible
    {
        // A training that is already running costs no TP; the return value is true then, so the
        // button shows the running timer.
        if(monSheet.currentTP < trainCost)                                      //If there are not enough Training Points,
            return false;                                                       //return false so the display doesn't flip

        bool isTrain = false;
        for(int i = 0; i < trainTimedEvents.Count; i++)
        {
            if((trainTimedEvents[i].monsterID == displayedMonID) &&
               (trainTimedEvents[i].trainingContent == tc))                     //If Training was already started, do no continue
            {
                isTrain = true;
            }
        }

        if(!isTrain)
        {
            monSheet.currentTP -= trainCost;
            trainingPoints.text = "Training Points: " + monSheet.currentTP;

            trainTimedEvents.Add(new NewTrainingTimedEvent());
            int trainingLevel = 0;
            switch(tc)
            {
                case TrainingContent.hpsp   : trainingLevel = monSheet.hpspLevel;    break;
                case TrainingContent.str    : trainingLevel = monSheet.strLevel;    break;
                case TrainingContent.agi    : trainingLevel = monSheet.agiLevel;    break;
            }

            // Level 0 trains for 10. Otherwise the time is level² × 90, for example 90 at level 1
            // and 360 at level 2.
            int trainingTime = 10;

            if(trainingLevel != 0)
                trainingTime = Mathf.RoundToInt(trainingLevel * 3000 * (trainingLevel * .03f));

            trainTimedEvents[trainTimedEvents.Count-1].RegisterTimeEvent(displayedMonID, tc, trainingTime, this);
            trainTimedEvents[trainTimedEvents.Count-1].timedCallback += timedCallback;
            isDisplayTimer = true;
            OnApplicationQuit();
        }
        return true;
    }

    /// <summary>
    /// This pushes timer progress only for the displayed monster's timers. Button index follows the
    /// same hp/sp, str, agi order.
    /// </summary>
    public void Update()
    {
        if(isDisplayTimer)
        {
            for(int i = 0; i < trainTimedEvents.Count; i++)
            {
                if(trainTimedEvents[i].monsterID == displayedMonID)
                {
                    switch(trainTimedEvents[i].trainingContent)
                    {
                        case TrainingContent.hpsp : trainBtnController[0].UpdateTimers(trainTimedEvents[i].CurrentTime,
                                                                                       trainTimedEvents[i].TimeLength,
                                                                                       trainTimedEvents[i].CountdownTime); break;
                        case TrainingContent.str  : trainBtnController[1].UpdateTimers(trainTimedEvents[i].CurrentTime,
                                                                                       trainTimedEvents[i].TimeLength,
                                                                                       trainTimedEvents[i].CountdownTime); break;
                        case TrainingContent.agi  : trainBtnController[2].UpdateTimers(trainTimedEvents[i].CurrentTime,
                                                                                       trainTimedEvents[i].TimeLength,
                                                                                       trainTimedEvents[i].CountdownTime); break;
                    }
                }
            }
        }
    }
}
