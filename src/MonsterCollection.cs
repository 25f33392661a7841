/*
 * Keeps the player's persistent monster collection as a list of MonsterSheet entries, one per
 * captured monster. Capturing a monster does one of two things. If that species is already owned,
 * the party gets bonus experience. Otherwise a new sheet is appended, its stats, growth,
 * animations and skills are copied by name from Monster.Manager's master sheets, and the
 * collection is saved through SaveData.Manager. Lookups find sheets by name or by captureID. The
 * Computed methods convert between level and experience at 500 points per level, and ComputedLevel
 * caps the result at 99.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MonsterCollection : MonoBehaviour
{

    /// <summary>
    /// Backing field for Manager; set by the first Awake or by the getter's lookup.
    /// </summary>
    private static MonsterCollection manager;
    public List<MonsterSheet> monSheet = new List<MonsterSheet>();

    /// <summary>
    /// Lazily resolves the single instance. It searches the scene first and, only if none exists,
    /// clones the System/MonsterCollectionManager prefab from Resources and renames the clone to
    /// MonsterCollectionManager.
    /// </summary>
    public static MonsterCollection Manager
    {
        get
        {
            if (manager == null)
            {
                manager = (MonsterCollection)FindObjectOfType(typeof(MonsterCollection));

                if (manager == null)
                {
                    manager = ((GameObject)(Instantiate(Resources.Load("System/MonsterCollectionManager", typeof(GameObject))))).GetComponent<MonsterCollection>();
                    manager.gameObject.name = "MonsterCollectionManager";
                }
            }

            return manager;
        }
    }

    /// <summary>
    /// The object is kept across scene loads. An instance whose Awake runs after manager is already
    /// set does not replace it, though it is not destroyed either.
    /// </summary>
    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (manager == null)
            manager = this;
    }

    /// <summary>
    /// Appends ms as given. If Monster.Manager knows its name, the species data is then overwritten
    /// from the master sheet: element, side, crit, growth per level, buffered stats, animations and
    /// skills. Level, experience and captureID stay as ms had them.
    /// </summary>
    public void AddToCollection(MonsterSheet ms)
    {
        monSheet.Add(ms);
        int index = Monster.Manager.MonsterInfo(ms.name);
        if (index > -1)
        {
            // The sheet was just appended, so this index refers to ms itself.
            int latestIndex = monSheet.Count - 1;

            //Added from monsterSheet list
            monSheet[latestIndex].element = Monster.Manager.monSheet[index].element;
            monSheet[latestIndex].monsterSide = Monster.Manager.monSheet[index].monsterSide;
            monSheet[latestIndex].baseCrit = Monster.Manager.monSheet[index].baseCrit;

            //New attribute taken from monsterSheet
            monSheet[latestIndex].modelSize = Monster.Manager.monSheet[index].modelSize;
            monSheet[latestIndex].healthPerLevel = Monster.Manager.monSheet[index].healthPerLevel;
            monSheet[latestIndex].staminaPerLevel = Monster.Manager.monSheet[index].staminaPerLevel;
            monSheet[latestIndex].strPerLevel = Monster.Manager.monSheet[index].strPerLevel;
            monSheet[latestIndex].agiPerLevel = Monster.Manager.monSheet[index].agiPerLevel;
            monSheet[latestIndex].critPerLevel = Monster.Manager.monSheet[index].critPerLevel;

            monSheet[latestIndex].bufferedHealth = Monster.Manager.monSheet[index].bufferedHealth;
            monSheet[latestIndex].bufferedStamina = Monster.Manager.monSheet[index].bufferedStamina;
            monSheet[latestIndex].bufferedStr = Monster.Manager.monSheet[index].bufferedStr;
            monSheet[latestIndex].bufferedAgi = Monster.Manager.monSheet[index].bufferedAgi;
            monSheet[latestIndex].bufferedCrit = Monster.Manager.monSheet[index].bufferedCrit;

            monSheet[latestIndex].idle = Monster.Manager.monSheet[index].idle;
            monSheet[latestIndex].attack = Monster.Manager.monSheet[index].attack;
            // A fresh array is allocated and filled element by element, so later edits to this
            // sheet's skill slots leave the master sheet's array unchanged.
            monSheet[latestIndex].skillList = new string[Monster.Manager.monSheet[index].skillList.Length];

            for (int i = 0; i < Monster.Manager.monSheet[index].skillList.Length; i++)
            {
                monSheet[latestIndex].skillList[i] = Monster.Manager.monSheet[index].skillList[i];
            }
        }
    }

    /// <summary>
    /// If a sheet with the same name already exists, no duplicate is added; instead every party
    /// member's ExpBonus grows by the monster's CaptureReward and its HP is zeroed. Otherwise a new
    /// level-1 sheet is built from the master data and the collection is saved.
    /// </summary>
    public void CaptureToCollection(MonsterBase mb)
    {
        int index = MonsterInfo(mb.monstername);
        Debug.Log("Engkanto Captured: " + mb.monstername + " " + index + " " + mb.CaptureReward);
        if (index != -1)
        {
            List<MonsterBase> pParty = CombatSetup.Manager.GetPlayerParty();
            for (int i = 0; i < pParty.Count; i++)
            {
                pParty[i].ExpBonus += mb.CaptureReward;
            }
            mb.HP = 0;
        }
        else
        {
            // The name goes into Combat.Manager.capturedList only for a species not yet owned.
            Combat.Manager.capturedList.Add(mb.monstername);

            // The blank sheet is appended before the master lookup. If Monster.Manager does not
            // know the name, the sheet stays in the list with default values and is still saved.
            monSheet.Add(new MonsterSheet());
            index = Monster.Manager.MonsterInfo(mb.monstername);
            if (index > -1)
            {
                int latestIndex = monSheet.Count - 1;
                monSheet[latestIndex].playerGivenName = monSheet[latestIndex].name = mb.monstername;
                // captureID is one past the highest in use, so IDs start at 1 and stay unique
                // after a removal.
                monSheet[latestIndex].captureID = monSheet.Max(sheet => sheet.captureID) + 1;
                monSheet[latestIndex].currentLevel = 1;
                // ComputedExp(1) is 0, so a new capture starts with no experience.
                monSheet[latestIndex].currentXP = ComputedExp(monSheet[latestIndex].currentLevel);
                monSheet[latestIndex].baseHealth = Monster.Manager.monSheet[index].baseHealth;
                monSheet[latestIndex].baseStamina = Monster.Manager.monSheet[index].baseStamina;
                monSheet[latestIndex].baseStr = Monster.Manager.monSheet[index].baseStr;
                monSheet[latestIndex].baseAgi = Monster.Manager.monSheet[index].baseAgi;
                monSheet[latestIndex].baseCrit = Monster.Manager.monSheet[index].baseCrit;

                monSheet[latestIndex].element = Monster.Manager.monSheet[index].element;
                monSheet[latestIndex].monsterSide = Monster.Manager.monSheet[index].monsterSide;
                monSheet[latestIndex].baseCrit = Monster.Manager.monSheet[index].baseCrit;

                monSheet[latestIndex].modelSize = Monster.Manager.monSheet[index].modelSize;
                monSheet[latestIndex].healthPerLevel = Monster.Manager.monSheet[index].healthPerLevel;
                monSheet[latestIndex].staminaPerLevel = Monster.Manager.monSheet[index].staminaPerLevel;
                monSheet[latestIndex].strPerLevel = Monster.Manager.monSheet[index].strPerLevel;
                monSheet[latestIndex].agiPerLevel = Monster.Manager.monSheet[index].agiPerLevel;
                monSheet[latestIndex].critPerLevel = Monster.Manager.monSheet[index].critPerLevel;

                monSheet[latestIndex].bufferedHealth = Monster.Manager.monSheet[index].bufferedHealth;
                monSheet[latestIndex].bufferedStamina = Monster.Manager.monSheet[index].bufferedStamina;
                monSheet[latestIndex].bufferedStr = Monster.Manager.monSheet[index].bufferedStr;
                monSheet[latestIndex].bufferedAgi = Monster.Manager.monSheet[index].bufferedAgi;
                monSheet[latestIndex].bufferedCrit = Monster.Manager.monSheet[index].bufferedCrit;

                monSheet[latestIndex].idle = Monster.Manager.monSheet[index].idle;
                monSheet[latestIndex].attack = Monster.Manager.monSheet[index].attack;
                monSheet[latestIndex].skillList = new string[Monster.Manager.monSheet[index].skillList.Length];

                for (int i = 0; i < Monster.Manager.monSheet[index].skillList.Length; i++)
                {
                    monSheet[latestIndex].skillList[i] = Monster.Manager.monSheet[index].skillList[i];
                }

                // HP is zeroed only when the master lookup succeeds; an unknown species keeps its
                // HP.
                mb.HP = 0;

            }

            SaveData.Manager.SaveMonsterData();
        }
    }

    /// <summary>
    /// Adds a sheet by species name outside a battle. Unlike the MonsterBase overload, it never
    /// checks for an existing sheet with that name, touches no HP or party experience, and does not
    /// assign currentXP.
    /// </summary>
    public void CaptureToCollection (string monstername)
    {
        monSheet.Add(new MonsterSheet());
        int index = Monster.Manager.MonsterInfo(monstername);
        if (index > -1)
        {
            int latestIndex = monSheet.Count - 1;
            monSheet[latestIndex].playerGivenName = monSheet[latestIndex].name = monstername;
            monSheet[latestIndex].captureID = monSheet.Max(sheet => sheet.captureID) + 1;
            monSheet[latestIndex].currentLevel = 1;

            // These five base stats are read through GetMonsterInfo by name and cast to float; the
            // fields below are copied straight from the indexed master sheet.
            monSheet[latestIndex].baseHealth = (float)Monster.Manager.GetMonsterInfo(monstername, MonsterInfoType.baseHealth);
            monSheet[latestIndex].baseStamina = (float)Monster.Manager.GetMonsterInfo(monstername, MonsterInfoType.baseStamina);
            monSheet[latestIndex].baseStr = (float)Monster.Manager.GetMonsterInfo(monstername, MonsterInfoType.baseStrength);
            monSheet[latestIndex].baseAgi = (float)Monster.Manager.GetMonsterInfo(monstername, MonsterInfoType.baseAgility);
            monSheet[latestIndex].baseCrit = (float)Monster.Manager.GetMonsterInfo(monstername, MonsterInfoType.baseCrit);

            monSheet[latestIndex].element = Monster.Manager.monSheet[index].element;
            monSheet[latestIndex].monsterSide = Monster.Manager.monSheet[index].monsterSide;
            monSheet[latestIndex].baseCrit = Monster.Manager.monSheet[index].baseCrit;

            monSheet[latestIndex].modelSize = Monster.Manager.monSheet[index].modelSize;
            monSheet[latestIndex].healthPerLevel = Monster.Manager.monSheet[index].healthPerLevel;
            monSheet[latestIndex].staminaPerLevel = Monster.Manager.monSheet[index].staminaPerLevel;
            monSheet[latestIndex].strPerLevel = Monster.Manager.monSheet[index].strPerLevel;
            monSheet[latestIndex].agiPerLevel = Monster.Manager.monSheet[index].agiPerLevel;
            monSheet[latestIndex].critPerLevel = Monster.Manager.monSheet[index].critPerLevel;

            monSheet[latestIndex].bufferedHealth = Monster.Manager.monSheet[index].bufferedHealth;
            monSheet[latestIndex].bufferedStamina = Monster.Manager.monSheet[index].bufferedStamina;
            monSheet[latestIndex].bufferedStr = Monster.Manager.monSheet[index].bufferedStr;
            monSheet[latestIndex].bufferedAgi = Monster.Manager.monSheet[index].bufferedAgi;
            monSheet[latestIndex].bufferedCrit = Monster.Manager.monSheet[index].bufferedCrit;

            monSheet[latestIndex].idle = Monster.Manager.monSheet[index].idle;
            monSheet[latestIndex].attack = Monster.Manager.monSheet[index].attack;
            monSheet[latestIndex].skillList = new string[Monster.Manager.monSheet[index].skillList.Length];

            for (int i = 0; i < Monster.Manager.monSheet[index].skillList.Length; i++)
            {
                monSheet[latestIndex].skillList[i] = Monster.Manager.monSheet[index].skillList[i];
            }

        }
        // Saving happens even when the name was not found and only a blank sheet was added.
        SaveData.Manager.SaveMonsterData();
    }

    /// <summary>
    /// Does nothing when ms is not in the list. Matching follows List.Contains, which compares by
    /// reference unless MonsterSheet overrides Equals.
    /// </summary>
    public void RemoveFromCollection(MonsterSheet ms)
    {
        if (monSheet.Contains(ms))
            monSheet.Remove(ms);
    }

    /// <summary>
    /// Scans the whole list without stopping, so with duplicate names the last matching index wins;
    /// -1 means no sheet has that name.
    /// </summary>
    public int MonsterInfo(string monstername)
    {
        int index = -1;
        for (int i = 0; i < monSheet.Count; i++)
        {
            if (monstername == monSheet[i].name)
                index = i;
        }
        return index;
    }

    /// <summary>
    /// Same full scan keyed by captureID: the last match wins, and -1 means absent.
    /// </summary>
    public int GetMonsterIndex(int captureID)
    {
        int index = -1;
        for (int i = 0; i < monSheet.Count; i++)
        {
            if (captureID == monSheet[i].captureID)
                index = i;
        }
        return index;
    }

    /// <summary>
    /// Unlike GetMonsterIndex, this returns the first sheet with this captureID, or null when none
    /// matches.
    /// </summary>
    public MonsterSheet GetMonSheet(int id)
    {
        for (int i = 0; i < monSheet.Count; i++)
        {
            if (monSheet[i].captureID == id)
                return monSheet[i];
        }

        return null;
    }

    public void OnApplicationQuit()
    {
        SaveData.Manager.SaveMonsterData();
    }

    /// <summary>
    /// Experience at the start of a level: level 1 gives 0, level 3 gives (3 - 1) * 500 = 1000.
    /// </summary>
    public int ComputedExp(int level)
    {
        return (level - 1) * 500;
    }

    /// <summary>
    /// Experience at which the given level ends, equal to ComputedExp(level + 1); for example,
    /// level 3 gives 1500.
    /// </summary>
    public int ComputedExpGoal(int level)
    {
        return level * 500;
    }

    /// <summary>
    /// Inverse of ComputedExp using integer division: 1499 gives 1999 / 500 = 3, and 999 gives 2.
    /// Abs turns a negative quotient positive. Results above 99 are clamped, so 60000 gives 121,
    /// returned as 99.
    /// </summary>
    public int ComputedLevel(int expGain)
    {
        int level = Mathf.Abs((expGain + 500) / 500);

        int maxLevel = 99;
        if (level > maxLevel)
            level = maxLevel;

        return level;
    }
}
