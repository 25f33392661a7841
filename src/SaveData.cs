/*
 * Stores game progress as delimited strings under fixed SecurePrefs keys and parses them back on
 * load. Monster sheets go from MonsterCollection through CreateStringEntry into one string.
 * Loading rebuilds each sheet from its saved fields and passes it to
 * MonsterCollection.AddToCollection, which fills in the rest from templates. Training and death
 * timers save a monster ID with start and end times, and the loader hands each record to Menu,
 * TrainingController or Mission. Every save method ends by calling TimerMonitor.SaveGameTime.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// Serialises game progress into SecurePrefs strings. Records are separated by '|' and fields by
/// ','.
/// </summary>
public class SaveData : MonoBehaviour
{

    /// <summary>
    /// Whichever runs first, Awake or the Manager getter, fills this slot. Later instances leave it
    /// unchanged.
    /// </summary>
    private static SaveData manager;
    /// <summary>
    /// The list object is replaced on each save, but its MonsterSheet entries are the same objects
    /// MonsterCollection holds, so a change to a sheet shows in both.
    /// </summary>
    public List<MonsterSheet> monSheet = new List<MonsterSheet>();

    /// <summary>
    /// Looks for a scene instance first and otherwise spawns the SaveDataManager prefab from
    /// Resources. There is no spawn-once flag, so it spawns again whenever the slot is empty.
    /// </summary>
    public static SaveData Manager
    {
        get
        {
            if (manager == null)
            {
                manager = (SaveData)FindObjectOfType(typeof(SaveData));

                if (manager == null)
                {
                    manager = ((GameObject)(Instantiate(Resources.Load("System/SaveDataManager", typeof(GameObject))))).GetComponent<SaveData>();
                    manager.gameObject.name = "SaveDataManager";
                }
            }

            return manager;
        }
    }

    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (manager == null)
            manager = this;
    }

    /// <summary>
    /// Takes a snapshot of the collection, then rewrites the whole MonstersInfo key. Every save
    /// also stamps the game time.
    /// </summary>
    public void SaveMonsterData()
    {
        string save = string.Empty;

        // A fresh list on every call means sheets removed from the collection since the last save
        // are not written.
        monSheet = new List<MonsterSheet>();
        for (int i = 0; i < MonsterCollection.Manager.monSheet.Count; i++)
        {
            monSheet.Add(MonsterCollection.Manager.monSheet[i]);
        }

        // Entries are joined in collection order. An empty collection writes an empty string,
        // which still replaces the stored value.
        for (int i = 0; i < monSheet.Count; i++)
        {
            save += CreateStringEntry(monSheet[i]);
        }
        SecurePrefs.SetString("MonstersInfo", save);




        TimerMonitor.Manager.SaveGameTime();
    }

    /// <summary>
    /// The field order here must match the indices read in LoadMonsterSave. A comma or '|' in
    /// playerGivenName would break parsing.
    /// </summary>
    public string CreateStringEntry(MonsterSheet ms)
    {
        // Writes 13 fields, for example "2,name,given,3,..." for captureID 2 at level 3. The float
        // fields use the current culture's number format, which Convert.ToSingle on load also
        // reads.
        string entry = ms.captureID + "," +
            ms.name + "," +
            ms.playerGivenName + "," +
            ms.currentLevel + "," +
            ms.currentXP + "," +
            ms.baseHealth + "," +
            ms.baseStamina + "," +
            ms.baseStr + "," +
            ms.baseAgi + "," +
            ms.currentTP + "," +
            ms.hpspLevel + "," +
            ms.strLevel + "," +
            ms.agiLevel + "|";

        return entry;
    }

    public void LoadMonsterSave()
    {
        if (SecurePrefs.HasKey("MonstersInfo"))
        {
            string load = SecurePrefs.GetString("MonstersInfo");
            Debug.Log("Loading MonstersInfo: " + load);
            // The trailing '|' leaves an empty last piece, which RemoveEmptyEntries drops.
            string[] entries = load.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < entries.Length; i++)
            {
                // Empty fields are kept, so a blank playerGivenName still leaves the later fields
                // at indices 3 to 12.
                string[] details = entries[i].Split(new char[] { ',' });
                MonsterSheet ms = new MonsterSheet();

                // A record with fewer than 13 fields throws IndexOutOfRangeException, and
                // non-numeric text throws FormatException. Either one stops the rest of the load.
                ms.captureID = System.Convert.ToInt32(details[0]);
                ms.name = details[1];
                ms.playerGivenName = details[2];
                ms.currentLevel = System.Convert.ToInt32(details[3]);
                ms.currentXP = System.Convert.ToInt32(details[4]);
                ms.baseHealth = System.Convert.ToSingle(details[5]);
                ms.baseStamina = System.Convert.ToSingle(details[6]);
                ms.baseStr = System.Convert.ToSingle(details[7]);
                ms.baseAgi = System.Convert.ToSingle(details[8]);
                ms.currentTP = System.Convert.ToInt32(details[9]);
                ms.hpspLevel = System.Convert.ToInt32(details[10]);
                ms.strLevel = System.Convert.ToInt32(details[11]);
                ms.agiLevel = System.Convert.ToInt32(details[12]);

                // AddToCollection appends, so loading twice duplicates every sheet.
                MonsterCollection.Manager.AddToCollection(ms);
            }

            // After loading, this list is the collection's own list, not a copy.
            monSheet = MonsterCollection.Manager.monSheet;
        }
    }

    /// <summary>
    /// Stores the caller's string unchanged under the same region key that LoadRegionProgress reads
    /// and seeds.
    /// </summary>
    public void SaveRegionProgress (string region, string progress)
    {
        SecurePrefs.SetString(region + "_progress", progress);
        TimerMonitor.Manager.SaveGameTime();
    }

    public int[] LoadRegionProgress (string region)
    {
        //Load regional progress
        if(!SecurePrefs.HasKey(region + "_progress"))
        {
            // Seeds the default map layout for a known region the first time it is asked for. An
            // unknown region with no key reads whatever GetString returns for a missing key.
            switch (region)
            {
                // The seeded layout is written to storage, so the next call finds the key and
                // skips the switch.
                case "luzon":
                    SecurePrefs.SetString(region + "_progress", "2,0,0,0,0,0,4,0,0,4,4,0,4,4,0,4,0,4,0,4,0,0,4,4,0,4,4,0,4,0,4,0,4,0,4,8,4,4,4,4");
                    break;
                case "visayas":
                    SecurePrefs.SetString(region + "_progress", "2,4,0,4,0,4,0,4,4,0,4,4,0,4,4,0,0,0,0,0,4,0,4,0,4,4,0,4,0,4,0,0,4,4,0,4,4,0,4,8");
                    break;
                case "mindanao":
                    SecurePrefs.SetString(region + "_progress", "2,4,4,0,4,0,4,4,0,4,0,4,0,4,0,4,0,4,0,0,4,0,4,0,4,4,0,4,0,4,4,0,0,4,0,4,0,4,0,8");
                    break;
                default:
                    break;
            }
        }

        // A stored "2,0,4" becomes {2, 0, 4}. RemoveEmptyEntries also drops a trailing or doubled
        // comma.
        string load = SecurePrefs.GetString(region + "_progress");
        string[] progress = load.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        int[] mapProgress = new int[progress.Length];
        for (int i = 0; i < mapProgress.Length; i++)
        {
            mapProgress[i] = System.Convert.ToInt32(progress[i]);
        }

        return mapProgress;
    }

    /// <summary>
    /// Each record is monsterID, the content enum as an integer, start and end. This overload
    /// writes the TrainingPageProgress key, which is read back into the TrainingController.
    /// </summary>
    public void SaveTrainingProgress(List<TrainingTimedEvent> tte)
    {
        string save = string.Empty;

        for (int i = 0; i < tte.Count; i++)
        {
            // DateTime.ToString uses the current culture. DateTime.Parse on load must run under a
            // compatible culture.
            save += tte[i].monsterID + "," + (int)tte[i].trainingContent + "," + tte[i].StartTime.ToString() + "," + tte[i].EndTime.ToString() + "|";
        }

        SecurePrefs.SetString("TrainingPageProgress", save);
        TimerMonitor.Manager.SaveGameTime();
        Debug.Log ("SaveTrainingProgress:  " + save);
    }

    /// <summary>
    /// Same record layout as the overload above, but written under TrainingProgress, the key whose
    /// records go to Menu.LoadSavedTraining.
    /// </summary>
    public void SaveTrainingProgress(List<NewTrainingTimedEvent> tte)
    {
        string save = string.Empty;

        for (int i = 0; i < tte.Count; i++)
        {
            save += tte[i].monsterID + "," + (int)tte[i].trainingContent + "," + tte[i].StartTime.ToString() + "," + tte[i].EndTime.ToString() + "|";
        }

        SecurePrefs.SetString("TrainingProgress", save);
        TimerMonitor.Manager.SaveGameTime();
        Debug.Log ("SaveTrainingProgress:  " + save);
    }

    public void LoadTrainingProgress()
    {
        // The info popup's trainings go to the menu; the training page keeps its own.
        LoadTrainingProgress("TrainingProgress", Menu.Manager.LoadSavedTraining);
        // A TrainingController must be present in the open scene for this call. The Menu key above
        // has already been loaded by then.
        LoadTrainingProgress("TrainingPageProgress", ((TrainingController)FindObjectOfType(typeof(TrainingController))).LoadSavedTraining);
    }

    /// <summary>
    /// Both keys share this parsing, and the callback decides where each restored event goes. A
    /// missing key calls nothing.
    /// </summary>
    void LoadTrainingProgress(string key, Action<int, TrainingContent, DateTime, DateTime> loadSavedTraining)
    {
        if (SecurePrefs.HasKey(key))
        {
            string load = SecurePrefs.GetString(key);
            string[] lp = load.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lp.Length; i++)
            {
                string[] events = lp[i].Split(new char[] { ',' });
                // Field order is monsterID, content enum value, start, end. It mirrors the save
                // format above.
                loadSavedTraining(System.Convert.ToInt32(events[0]), (TrainingContent)System.Convert.ToInt32(events[1]), DateTime.Parse(events[2]), DateTime.Parse(events[3]));
            }

            Debug.Log(string.Format("LoadTrainingProgress:  {0}", load));
        }
    }

    /// <summary>
    /// Records have three fields, monsterID, start and end, with no content field.
    /// LoadDeadEngkantoProgress reads them at those indices.
    /// </summary>
    public void SaveDeadEngkantoProgress (List<DeathTimedEvent> dte)
    {
        string save = string.Empty;
        
        for (int i = 0; i < dte.Count; i++)
        {
            save += dte[i].monsterID + "," + dte[i].StartTime.ToString() + "," + dte[i].EndTime.ToString() + "|";
        }
        
        SecurePrefs.SetString("DeadProgress", save);
        TimerMonitor.Manager.SaveGameTime();
        Debug.Log ("SaveDeadEngkantoProgress:  " + save);
    }
    
    public void LoadDeadEngkantoProgress()
    {
        if (SecurePrefs.HasKey("DeadProgress"))
        {
            string load = SecurePrefs.GetString("DeadProgress");
            string[] lp = load.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lp.Length; i++)
            {
                string[] events = lp[i].Split(new char[] { ',' });
                // Each record goes to Mission in stored order, with indices 1 and 2 parsed as the
                // start and end times written above.
                Mission.Manager.LoadDeadEngkanto(System.Convert.ToInt32(events[0]), DateTime.Parse(events[1]), DateTime.Parse(events[2]));
            }
        }
    }

    //Save Items
    public void SaveItems(string itemData)
    {
        // Stored as given. LoadSavedItems expects comma-separated integers.
        SecurePrefs.SetString("items", itemData);
        TimerMonitor.Manager.SaveGameTime();
    }

    //Load Items
    public int[] LoadSavedItems()
    {
        // Starts as an empty array, so a missing key returns length 0 rather than null.
        int[] items = new int[0];
        if (SecurePrefs.HasKey("items"))
        {
            string load = SecurePrefs.GetString("items");
            string[] dataitems = load.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            items = new int[dataitems.Length];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = System.Convert.ToInt32(dataitems[i]);
            }
        }
        return items;
    }

    //Save Equipments
    public void SaveEquipments(string equipData)
    {
        // Stored as given. LoadEquipments expects '|' records of three ','-separated integers.
        SecurePrefs.SetString("equipped", equipData);
        TimerMonitor.Manager.SaveGameTime();

    }

    //Load Equipments
    public void LoadEquipments()
    {
        if (SecurePrefs.HasKey("equipped"))
        {
            string load = SecurePrefs.GetString("equipped");

            string[] monsters = load.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < monsters.Length; i++)
            {
                string[] details = monsters[i].Split(new char[] { ',' });
                // Each record holds three integers. Their meaning is defined by
                // Equipment.AddEquipment.
                Equipment.Manager.AddEquipment(System.Convert.ToInt32(details[0]), System.Convert.ToInt32(details[1]), System.Convert.ToInt32(details[2]));
            }
        }
    }

    //Save Tutorial
    public void SaveTutorial(int ctr)
    {
        // Creating the key with 0 first means the comparison below always has a stored value to
        // read.
        if (!SecurePrefs.HasKey("TutorialProgress"))
        {
            SecurePrefs.SetInt("TutorialProgress", 0);
        }
        int tutctr = SecurePrefs.GetInt("TutorialProgress");
        // The counter only moves up. With 3 stored, SaveTutorial(2) keeps 3 and SaveTutorial(5)
        // stores 5. The game time is stamped either way.
        if (ctr > tutctr)
        {
            SecurePrefs.SetInt("TutorialProgress", ctr);
        }
        TimerMonitor.Manager.SaveGameTime();
    }


    //Load Tutorial
    public int LoadTutorial()
    {
        // There is no HasKey check here. Before any SaveTutorial call, the result is whatever
        // SecurePrefs.GetInt returns for a missing key.
        return SecurePrefs.GetInt("TutorialProgress");
    }
}
