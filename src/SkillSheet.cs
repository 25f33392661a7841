/*
 * Serializable definition of one skill: sound, targeting, unlock level, cost, cooldown, damage
 * with per-stat factors, crit, a nested buff, and a status ailment with its chance. CompareTo
 * orders sheets by name using string comparison, so a null sheet sorts first.
 */
using UnityEngine;

[System.Serializable]
public class SkillSheet : System.IComparable<SkillSheet>
{
    #region name/Type
    public string name;
    public string soundClip;
    public TargetType targetType;
    public SkillType skillType;
    public SkillRange skillRange;
    public bool isShield;
    #endregion

    #region KeyValues
    public int levelUnlocked;
    public int cost;
    public int cooldown;
    public int expRewardWhenUsed;
    public int skillDamage;
    public float hpFactor;
    public float spFactor;
    public float strFactor;
    public float agiFactor;
    public int skillCrit;
    public SkillBuff skillBuff;
    public StatusAilment statusAilment;
    public int statusAilmentChance;
    #endregion

    public int CompareTo(SkillSheet ss)
    {
        if (ss == null) return 1;
        return this.name.CompareTo(ss.name);
    }
}
