/*
 * Serializable skill buff data: a duration, stat buffer values and a lifesteal flag.
 */
using UnityEngine;

[System.Serializable]
public class SkillBuff
{
    public int skillDuration;
    public int hpBuffer;
    public int spCostBuffer;
    public int strBuffer;
    public int agiBuffer;
    public int dmgBuffer;
    public bool isLifesteal;
}
