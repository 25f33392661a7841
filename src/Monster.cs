/*
 * Defines the per-monster stat record and the persistent manager that holds the list of them. For
 * a given level, MonsterSheet computes each combat stat as the base value scaled by the manager's
 * statsMultiplier, plus a rounded per-level bonus, plus a buffered amount. Because of this, every
 * stat read goes through Monster.Manager. The manager answers lookups by monster name, either as a
 * list index or as a boxed field chosen by MonsterInfoType. The context-menu methods sort, clean,
 * list and export the list to CSV in the editor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MonsterSheet : IComparable<MonsterSheet>
{
    public string name;
    public string playerGivenName;
    public ElementAffinity element;
    public MonsterSide monsterSide;
    public float captureChance;
    public int captureReward;
    public int modelSize;
    public int captureID;

    public int currentLevel = 1;
    public int currentXP = 0;
    public int currentTP = 0;

    public float baseHealth = 0;
    public float baseStamina = 0;
    public float baseStr = 0;
    public float baseAgi = 0;
    public float baseCrit = 0;

    public float healthPerLevel = 0;
    public float staminaPerLevel = 0;
    public float strPerLevel = 0;
    public float agiPerLevel = 0;
    public float critPerLevel = 0;

    //CREC parameters
    public float bufferedHealth = 0;
    public float bufferedStamina = 0;
    public float bufferedStr = 0;
    public float bufferedAgi = 0;
    public float bufferedCrit = 0;

    public int hpspLevel;
    public int strLevel;
    public int agiLevel;
    
    public string idle;
    public string attack;
    public string[] skillList;

    /// <summary>
    /// Level 0 counts as level 1, and the bonus is the per-level growth times (level - 1), rounded.
    /// healthPerLevel 12.5 at level 5 gives round(50) = 50, while level 1 or 0 gives 0.
    /// </summary>
    public float BonusHealthPerLevel(int level)
    {
        if (level == 0) level = 1;
        return Mathf.Round(healthPerLevel * (level - 1));
    }

    private float BaseHealth
    {
        // Only the base value is scaled by the multiplier; per-level and buffered amounts are not.
        // Each read goes through Monster.Manager, which may create the manager.
        get { return baseHealth * Monster.Manager.statsMultiplier; }
    }

    public float HP(int level)
    {
        // With baseHealth 100, multiplier 1, healthPerLevel 12.5 and bufferedHealth 0, level 5
        // gives 100 + 50 + 0 = 150. The other four stats use the same formula.
        return Mathf.Round(BaseHealth + BonusHealthPerLevel(level) + bufferedHealth);
    }

    public float BonusStaminaPerLevel(int level)
    {
        if (level == 0) level = 1;
        return Mathf.Round(staminaPerLevel * (level - 1));
    }

    private float BaseStamina
    {
        get { return baseStamina * Monster.Manager.statsMultiplier; }
    }

    public float SP(int level)
    {
        return Mathf.Round(BaseStamina + BonusStaminaPerLevel(level) + bufferedStamina);
    }

    public float BonusStrPerLevel(int level)
    {
        if (level == 0) level = 1;
        return Mathf.Round(strPerLevel * (level - 1));
    }

    private float BaseStr
    {
        get { return baseStr * Monster.Manager.statsMultiplier; }
    }

    public float STR(int level)
    {
        return Mathf.Round(BaseStr + BonusStrPerLevel(level) + bufferedStr);
    }

    public float BonusAgiPerLevel(int level)
    {
        if (level == 0) level = 1;
        return Mathf.Round(agiPerLevel * (level - 1));
    }

    private float BaseAgi
    {
        get { return baseAgi * Monster.Manager.statsMultiplier; }
    }

    public float AGI(int level)
    {
        return Mathf.Round(BaseAgi + BonusAgiPerLevel(level) + bufferedAgi);
    }

    public float BonusCritPerLevel(int level)
    {
        if (level == 0) level = 1;
        return Mathf.Round(critPerLevel * (level - 1));
    }

    private float BaseCrit
    {
        get { return baseCrit * Monster.Manager.statsMultiplier; }
    }

    public float CRIT(int level)
    {
        return Mathf.Round(BaseCrit + BonusCritPerLevel(level) + bufferedCrit);
    }

    public int CompareTo(MonsterSheet ms)
    {
        // A null argument sorts before this entry; otherwise entries are ordered by name with
        // string.CompareTo, which is culture-sensitive.
        if (ms == null) return 1;
        return name.CompareTo(ms.name);
    }
}

public class Monster : MonoBehaviour
{
    /// <summary>
    /// Static slot returned by Manager.
    /// </summary>
    private static Monster manager;

    /// <summary>
    /// Read by every MonsterSheet base-stat property.
    /// </summary>
    public float statsMultiplier = 1.0f;
    public int levelCap = 99;
    public List<MonsterSheet> monSheet = new List<MonsterSheet>();

    /// <summary>
    /// Filled by GetMonsterNames.
    /// </summary>
    public string monsterNamingList = string.Empty;

    /// <summary>
    /// Lazy accessor: it uses an existing Monster in the scene if one is found, otherwise it
    /// instantiates the MonsterManager prefab from Resources.
    /// </summary>
    public static Monster Manager
    {
        get
        {
            if (manager == null)
            {
                manager = (Monster)FindObjectOfType(typeof(Monster));

                if (manager == null)
                {
                    manager = ((GameObject)Instantiate(Resources.Load("System/MonsterManager", typeof(GameObject)))).GetComponent<Monster>();
                    manager.gameObject.name = "MonsterManager";
                }
            }

            return manager;
        }
    }

    public void Awake()
    {
        DontDestroyOnLoad(gameObject);

        // Only the first instance takes the static slot; a later one stays alive, but Manager
        // keeps returning the first.
        if (manager == null)
        {
            manager = this;
        }
    }

    public int MonsterInfo(string monstername)
    {
        int index = -1;

        // The loop does not stop at a match, so with duplicate names the index of the last one is
        // returned; -1 means no match.
        for (int i = 0; i < monSheet.Count; i++)
        {
            if (monstername == monSheet[i].name)
            {
                index = i;
            }
        }

        return index;
    }

    public object GetMonsterInfo(string name, MonsterInfoType mit)
    {

        // Returns from the first entry with the name. Values come back boxed in their field types
        // (string, float, string[], ElementAffinity, int), so callers must cast to match. Base
        // stats are returned raw, without statsMultiplier.
        for (int i = 0; i < monSheet.Count; i++)
        {
            if (name == monSheet[i].name)
            {

                switch (mit)
                {
                    case MonsterInfoType.name:
                        return monSheet[i].name;
                    case MonsterInfoType.attack_anim:
                        return monSheet[i].attack;
                    case MonsterInfoType.idle_anim:
                        return monSheet[i].idle;

                    case MonsterInfoType.baseHealth:
                        return monSheet[i].baseHealth;
                    case MonsterInfoType.baseStamina:
                        return monSheet[i].baseStamina;
                    case MonsterInfoType.baseStrength:
                        return monSheet[i].baseStr;
                    case MonsterInfoType.baseAgility:
                        return monSheet[i].baseAgi;
                    case MonsterInfoType.baseCrit:
                        return monSheet[i].baseCrit;

                    case MonsterInfoType.skill_list:
                        return monSheet[i].skillList;
                    case MonsterInfoType.element:
                        return monSheet[i].element;
                    case MonsterInfoType.model_size:
                        return monSheet[i].modelSize;
                }
            }

        }

        // Null when no entry has the name, or when the requested info type has no case above.
        return null;

    }

    #region exporting
    [ContextMenu("SortByName")]
    public void SortByName()
    {
        // Uses MonsterSheet.CompareTo, so entries end up ordered by name.
        monSheet.Sort();
    }

    [ContextMenu("GetMonsterNames")]
    public void GetMonsterNames()
    {
        monsterNamingList = string.Empty;

        for (int i = 0; i < monSheet.Count; i++)
        {
            // One line per monster: a monster named abc gives "abc = ABC".
            monsterNamingList += monSheet[i].name + " = " + monSheet[i].name.ToUpper() + "\n";
        }
    }

    [ContextMenu("RemoveNamelessEntry")]
    public void RemoveNamelessEntry()
    {
        // Walks backwards so that removing an entry does not shift the ones still to be checked.
        for (int i = monSheet.Count - 1; i >= 0; i--)
        {
            if (monSheet[i].name == string.Empty) monSheet.Remove(monSheet[i]);
        }
    }

    [ContextMenu("GenerateMonsterSheet")]
    public void GenerateMonsterSheet()
    {
        string path = Application.dataPath + "/MonstersExport.csv";

        // As in the mission export, a new file starts empty, and each run appends a header
        // followed by all rows.
        if (!System.IO.File.Exists(path))
        {
            using (System.IO.FileStream fs = System.IO.File.Create(path))
            {
                string content = string.Empty;
                Byte[] text = new System.Text.UTF8Encoding(true).GetBytes(content);
                fs.Write(text, 0, text.Length);
            }
        }

        using (System.IO.StreamWriter sw = System.IO.File.AppendText(path))
        {
            string content = "Monster Name,Element,Monster Side,Capture Chance,Capture Reward,Model Size,Current Level,Base Health,Base Stamina,Base STR,Base AGI,Base Crit,HP per level,SP per level,STR per level,AGI per level,CRIT per level,";
            sw.WriteLine(content);

            for (int i = 0; i < monSheet.Count; i++)
            {
                ExportMonsterSheet(monSheet[i], sw);
            }
        }
    }

    public void ExportMonsterSheet(MonsterSheet mSheet, System.IO.StreamWriter sw)
    {
        // Element and side are written as fixed labels, one column each for the listed enum
        // values.
        string content = mSheet.name + ",";

        if (mSheet.element == ElementAffinity.none) content += "NONE,";
        if (mSheet.element == ElementAffinity.fire) content += "FIRE,";
        if (mSheet.element == ElementAffinity.wind) content += "WIND,";
        if (mSheet.element == ElementAffinity.water) content += "WATER,";
        if (mSheet.element == ElementAffinity.earth) content += "EARTH,";

        if (mSheet.monsterSide == MonsterSide.neutral) content += "Neutral,";
        if (mSheet.monsterSide == MonsterSide.good) content += "Good,";
        if (mSheet.monsterSide == MonsterSide.evil) content += "Evil,";

        // Raw stored values follow in header order; statsMultiplier is not applied.
        content += mSheet.captureChance + ",";
        content += mSheet.captureReward + ",";
        content += mSheet.modelSize + ",";
        content += mSheet.currentLevel + ",";
        content += mSheet.baseHealth + ",";
        content += mSheet.baseStamina + ",";
        content += mSheet.baseStr + ",";
        content += mSheet.baseAgi + ",";
        content += mSheet.baseCrit + ",";
        content += mSheet.healthPerLevel + ",";
        content += mSheet.staminaPerLevel + ",";
        content += mSheet.strPerLevel + ",";
        content += mSheet.agiPerLevel + ",";
        content += mSheet.critPerLevel + ",";

        Debug.Log(content);
        sw.WriteLine(content);
    }
    #endregion
}
