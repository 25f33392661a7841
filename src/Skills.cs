/*
 * Holds the table of SkillSheet entries and answers lookups by skill name: the index, the target,
 * type, cost and range, the unlock level and the slot order by level. It also builds a description
 * from a sheet entry and a monster's stats through ComputeSkillDamage. A single instance is
 * reached through Manager, found in the scene or created on demand. Inspector context-menu
 * commands edit the table in place or export it as a CSV file, with one row per entry written by
 * ExportSkillSheet.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class Skills : MonoBehaviour {
	
	/// <summary>
	/// This is the backing field for Manager; Awake fills it when a scene instance wakes before
	/// anything has read Manager.
	/// </summary>
	private static Skills manager;
	public static Skills Manager 
	{
		get { 
			// The lookup order is the cached instance, then any Skills in the scene, then a new
			// one built from the SkillsManager prefab.
			if(manager == null)
			{
				manager = (Skills) FindObjectOfType(typeof(Skills));
				
				if(manager == null)
				{
					
					// The prefab must exist at this Resources path and carry a Skills component.
					manager = ((GameObject)Instantiate (Resources.Load("System/SkillsManager", typeof(GameObject)) ) ).GetComponent<Skills>() ;
					manager.gameObject.name = "SkillsManager";
					
					
				}	
			}
			return manager; 
		}
	}
		
	/// <summary>
	/// Entries are matched throughout this class by exact, case-sensitive name equality, and two
	/// entries may share a name.
	/// </summary>
	public List<SkillSheet> skillSheet = new List<SkillSheet>();
	
	/// <summary>
	/// Filled by GetSkillNames.
	/// </summary>
	public string skillNamesList = string.Empty; 
	
	public void Awake()
	{
		// An instance already cached through Manager is kept rather than replaced by this one.
		if(manager == null)
			manager = this;
	}
	
	/// <summary>
	/// Returns the index of the last entry with this name. When no entry matches, or the list is
	/// empty, it returns 0, which looks the same as a match on the first entry.
	/// </summary>
	public int SkillInfo(string skillname) 
	{
		int index = 0;
		
		for(int i = 0; i < skillSheet.Count; i++)
		{
			if(skillname == skillSheet[i].name)
			{
				index = i;
			}
		}
		return index;	
	} 
	
	public string GetSkillDescription(string skillname, MonsterSheet monSheet)
	{		
		string skillDesc = Language.Manager.Localize(skillname + "_desc");
		
		string skillInfo = string.Empty;
		
		// Every entry with the given name appends its text, so a duplicated name gives the text
		// twice. No match returns an empty string.
		for(int i = 0; i < skillSheet.Count; i++)
		{
			if(skillSheet[i].name == skillname) 
			{
				// For damage skills, the damage sentence with its factor and crit notes appears
				// only when ComputeSkillDamage is above 0. Ailment and buff notes are added either
				// way, each starting with a space.
				if(skillSheet[i].skillType == SkillType.damage)
				{
					if(ComputeSkillDamage(skillSheet[i], monSheet) > 0)
					{
						// The amount is wrapped in bracket tags closed by [-], and
						// ComputeSkillDamage is evaluated again here for the text.
						skillInfo += "Deals [FF3300]" + ComputeSkillDamage(skillSheet[i], monSheet) + " DAMAGE[-] to";
						
						if(skillSheet[i].targetType == TargetType.single)
						{
							skillInfo += " an Enemy.";
						}
						
						if(skillSheet[i].targetType == TargetType.multi)
						{
							skillInfo += " ALL Enemies.";
						}
						
						if(skillSheet[i].hpFactor > 0)
						{
							skillInfo += " Boosted by " + skillSheet[i].hpFactor + "% HP.";
						}
						
						if(skillSheet[i].spFactor > 0)
						{
							skillInfo += " Boosted by " + skillSheet[i].spFactor + "% SP.";
						}
						
						if(skillSheet[i].strFactor > 0)
						{
							skillInfo += " Boosted by " + skillSheet[i].strFactor + "% STR.";
						}
						
						if(skillSheet[i].agiFactor > 0)
						{
							skillInfo += " Boosted by " + skillSheet[i].agiFactor + "% AGI.";
						}
				
						if(skillSheet[i].skillCrit > 0)
						{
							skillInfo += " Has a " + skillSheet[i].skillCrit + "% Crit Chance.";
						}
					}
					
					// These ailment checks are separate ifs on one enum value, so at most one of
					// them adds text. Any other ailment value adds nothing.
					if(skillSheet[i].statusAilment == StatusAilment.stun)
					{
						skillInfo += " " + skillSheet[i].statusAilmentChance + "% STUN Chance.";
					}
					
					if(skillSheet[i].statusAilment == StatusAilment.poison)
					{
						skillInfo += " " + skillSheet[i].statusAilmentChance + "% POISON Chance.";
					}	
						
					if(skillSheet[i].statusAilment == StatusAilment.bleed)
					{
						skillInfo += " " + skillSheet[i].statusAilmentChance + "% BLEED Chance.";
					}
					
					if(skillSheet[i].statusAilment == StatusAilment.burn)
					{
						skillInfo += " " + skillSheet[i].statusAilmentChance + "% BURN Chance.";
					}
						
					if(skillSheet[i].statusAilment == StatusAilment.taunt)
					{
						skillInfo += " " + skillSheet[i].statusAilmentChance + "% TAUNT Chance.";
					}
						
					if(skillSheet[i].statusAilment == StatusAilment.curse)
					{
						skillInfo += " " + skillSheet[i].statusAilmentChance + "% CURSE Chance.";
					}
					
					if(skillSheet[i].statusAilment == StatusAilment.slow)
					{
						skillInfo += " " + skillSheet[i].statusAilmentChance + "% SLOW Chance.";
					}	
					
					if(skillSheet[i].skillBuff.strBuffer > 0)
					{
						skillInfo += " Temporarily increases STR.";	
					}
					
					if(skillSheet[i].skillBuff.agiBuffer > 0)
					{
						skillInfo += " Temporarily increases AGI.";	
					}
				}
				
				if(skillSheet[i].skillType == SkillType.heal)
				{
					// The opening verb is chosen in order: Recovers with the amount when
					// skillDamage is above 0, else Shields when hpBuffer is above 0, else
					// Enhances. For example, skillDamage 0, hpBuffer 30 and a self target give
					// "Shields Self from [00FFFF]30% Incoming Damage[-]."
					if(skillSheet[i].skillDamage > 0)
					{
						skillInfo += "Recovers [00FF00]" + ComputeSkillDamage(skillSheet[i], monSheet) + " HEALTH[-] to";
					}
					
					else if(skillSheet[i].skillBuff.hpBuffer > 0)
					{
						skillInfo += "Shields";
					}
					
					else 
					{
						skillInfo += "Enhances";
					}
					
					if(skillSheet[i].targetType == TargetType.self)
					{
						skillInfo += " Self";
					}
						
					if(skillSheet[i].targetType == TargetType.single)
					{
						skillInfo += " an Ally";
					}
					
					if(skillSheet[i].targetType == TargetType.multi)
					{
						skillInfo += " ALL Allies";
					}
					
					// Only the Recovers sentence is closed here; the shield and STR/AGI phrases
					// bring their own ending.
					if(skillSheet[i].skillDamage > 0)
					{
						skillInfo += ".";
					}
					
					if(skillSheet[i].skillBuff.hpBuffer > 0)
					{
						skillInfo += " from [00FFFF]" + skillSheet[i].skillBuff.hpBuffer + "% Incoming Damage[-].";
					}
					
					if(skillSheet[i].skillBuff.strBuffer > 0)
					{
						skillInfo += " increasing STR by " + skillSheet[i].skillBuff.strBuffer + "%";
					}
					
					// Joins the two buff phrases. For example, strBuffer 20, agiBuffer 10, a multi
					// target and every other field zero or false give "Enhances ALL Allies
					// increasing STR by 20% and increasing AGI by 10% for a few turns."
					if(skillSheet[i].skillBuff.strBuffer > 0 && skillSheet[i].skillBuff.agiBuffer > 0)
					{
						skillInfo += " and";
					}
					
					if(skillSheet[i].skillBuff.agiBuffer > 0)
					{
						skillInfo += " increasing AGI by " + skillSheet[i].skillBuff.agiBuffer + "%";
					}
						
					if(skillSheet[i].skillBuff.strBuffer > 0 || skillSheet[i].skillBuff.agiBuffer > 0)
					{
						skillInfo += " for a few turns.";	
					}
					
					if(skillSheet[i].skillBuff.dmgBuffer > 0)
					{
						skillInfo += " increasing the next damage dealt by " + skillSheet[i].skillBuff.dmgBuffer + "%";
					}
						
					if(skillSheet[i].skillBuff.isLifesteal)
					{
						skillInfo += " causing the next attack to recover health";	
					}
					
					if(skillSheet[i].hpFactor > 0)
					{
						skillInfo += " Boosted by " + skillSheet[i].hpFactor + "% HP.";
					}
					
					if(skillSheet[i].spFactor > 0)
					{
						skillInfo += " Boosted by " + skillSheet[i].spFactor + "% SP.";
					}
					
					if(skillSheet[i].strFactor > 0)
					{
						skillInfo += " Boosted by " + skillSheet[i].strFactor + "% STR.";
					}
					
					if(skillSheet[i].agiFactor > 0)
					{
						skillInfo += " Boosted by " + skillSheet[i].agiFactor + "% AGI.";
					}
			
					if(skillSheet[i].skillCrit > 0)
					{
						skillInfo += " Has a " + skillSheet[i].skillCrit + "% Crit Chance";
					}
				}	
			}
		}
		
		return skillInfo;
	}
	
	/// <summary>
	/// Uses the same text rules as the MonsterSheet overload, taking its amounts from the
	/// MonsterBase overload of ComputeSkillDamage.
	/// </summary>
	public string GetSkillDescription(string skillname, MonsterBase monBase)
	{		
		string skillDesc = Language.Manager.Localize(skillname + "_desc");
		
		string skillInfo = string.Empty;
		
		for(int i = 0; i < skillSheet.Count; i++)
		{
			if(skillSheet[i].name == skillname) 
			{
				if(skillSheet[i].skillType == SkillType.damage)
				{
					if(ComputeSkillDamage(skillSheet[i], monBase) > 0)
					{
						skillInfo += "Deals [FF3300]" + ComputeSkillDamage(skillSheet[i], monBase) + " DAMAGE[-] to";
						
						if(skillSheet[i].targetType == TargetType.single)
						{
							skillInfo += " an Enemy.";
						}
						
						if(skillSheet[i].targetType == TargetType.multi)
						{
							skillInfo += " ALL Enemies.";
						}
						
						if(skillSheet[i].hpFactor > 0)
						{
							skillInfo += " Boosted by " + skillSheet[i].hpFactor + "% HP.";
						}
						
						if(skillSheet[i].spFactor > 0)
						{
							skillInfo += " Boosted by " + skillSheet[i].spFactor + "% SP.";
						}
						
						if(skillSheet[i].strFactor > 0)
						{
							skillInfo += " Boosted by " + skillSheet[i].strFactor + "% STR.";
						}
						
						if(skillSheet[i].agiFactor > 0)
						{
							skillInfo += " Boosted by " + skillSheet[i].agiFactor + "% AGI.";
						}
				
						if(skillSheet[i].skillCrit > 0)
						{
							skillInfo += " Has a " + skillSheet[i].skillCrit + "% Crit Chance.";
						}
					}
					
					if(skillSheet[i].statusAilment == StatusAilment.stun)
					{
						skillInfo += " " + skillSheet[i].statusAilmentChance + "% STUN Chance.";
					}
					
					if(skillSheet[i].statusAilment == StatusAilment.poison)
					{
						skillInfo += " " + skillSheet[i].statusAilmentChance + "% POISON Chance.";
					}	
						
					if(skillSheet[i].statusAilment == StatusAilment.bleed)
					{
						skillInfo += " " + skillSheet[i].statusAilmentChance + "% BLEED Chance.";
					}
					
					if(skillSheet[i].statusAilment == StatusAilment.burn)
					{
						skillInfo += " " + skillSheet[i].statusAilmentChance + "% BURN Chance.";
					}
						
					if(skillSheet[i].statusAilment == StatusAilment.taunt)
					{
						skillInfo += " " + skillSheet[i].statusAilmentChance + "% TAUNT Chance.";
					}
						
					if(skillSheet[i].statusAilment == StatusAilment.curse)
					{
						skillInfo += " " + skillSheet[i].statusAilmentChance + "% CURSE Chance.";
					}
					
					if(skillSheet[i].statusAilment == StatusAilment.slow)
					{
						skillInfo += " " + skillSheet[i].statusAilmentChance + "% SLOW Chance.";
					}	
					
					if(skillSheet[i].skillBuff.strBuffer > 0)
					{
						skillInfo += " Temporarily increases STR.";	
					}
					
					if(skillSheet[i].skillBuff.agiBuffer > 0)
					{
						skillInfo += " Temporarily increases AGI.";	
					}
				}
				
				if(skillSheet[i].skillType == SkillType.heal)
				{
					if(skillSheet[i].skillDamage > 0)
					{
						skillInfo += "Recovers [00FF00]" + ComputeSkillDamage(skillSheet[i], monBase) + " HEALTH[-] to";
					}
					
					else if(skillSheet[i].skillBuff.hpBuffer > 0)
					{
						skillInfo += "Shields";
					}
					
					else 
					{
						skillInfo += "Enhances";
					}
					
					if(skillSheet[i].targetType == TargetType.self)
					{
						skillInfo += " Self";
					}
						
					if(skillSheet[i].targetType == TargetType.single)
					{
						skillInfo += " an Ally";
					}
					
					if(skillSheet[i].targetType == TargetType.multi)
					{
						skillInfo += " ALL Allies";
					}
					
					if(skillSheet[i].skillDamage > 0)
					{
						skillInfo += ".";
					}
					
					if(skillSheet[i].skillBuff.hpBuffer > 0)
					{
						skillInfo += " from [00FFFF]" + skillSheet[i].skillBuff.hpBuffer + "% Incoming Damage[-].";
					}
					
					if(skillSheet[i].skillBuff.strBuffer > 0)
					{
						skillInfo += " increasing STR by " + skillSheet[i].skillBuff.strBuffer + "%";
					}
					
				
					if(skillSheet[i].skillBuff.strBuffer > 0 && skillSheet[i].skillBuff.agiBuffer > 0)
					{
						skillInfo += " and";
					}
					
					if(skillSheet[i].skillBuff.agiBuffer > 0)
					{
						skillInfo += " increasing AGI by " + skillSheet[i].skillBuff.agiBuffer + "%";
					}
						
					if(skillSheet[i].skillBuff.strBuffer > 0 || skillSheet[i].skillBuff.agiBuffer > 0)
					{
						skillInfo += " for a few turns.";	
					}
					
					if(skillSheet[i].skillBuff.dmgBuffer > 0)
					{
						skillInfo += " increasing the next damage dealt by " + skillSheet[i].skillBuff.dmgBuffer + "%";
					}
						
					if(skillSheet[i].skillBuff.isLifesteal)
					{
						skillInfo += " causing the next attack to recover health";	
					}
					
					if(skillSheet[i].hpFactor > 0)
					{
						skillInfo += " Boosted by " + skillSheet[i].hpFactor + "% HP.";
					}
					
					if(skillSheet[i].spFactor > 0)
					{
						skillInfo += " Boosted by " + skillSheet[i].spFactor + "% SP.";
					}
					
					if(skillSheet[i].strFactor > 0)
					{
						skillInfo += " Boosted by " + skillSheet[i].strFactor + "% STR.";
					}
					
					if(skillSheet[i].agiFactor > 0)
					{
						skillInfo += " Boosted by " + skillSheet[i].agiFactor + "% AGI.";
					}
			
					if(skillSheet[i].skillCrit > 0)
					{
						skillInfo += " Has a " + skillSheet[i].skillCrit + "% Crit Chance";
					}
				}	
			}
		}
		
		return skillInfo;
	}
	
	public int ComputeSkillDamage(SkillSheet skSheet, MonsterSheet monSheet)
	{	
		int lvl = monSheet.currentLevel;
		
		// The result is skillDamage plus four stat terms. Each stat is taken at the sheet's
		// current level, scaled by its factor over 100 and rounded to int on its own before it is
		// added, so a factor of 0 adds nothing.
		int totalSkillDamage = skSheet.skillDamage + Mathf.RoundToInt(monSheet.HP(lvl) * (skSheet.hpFactor / 100))
												+ Mathf.RoundToInt(monSheet.SP(lvl) * (skSheet.spFactor / 100))
												+ Mathf.RoundToInt(monSheet.STR(lvl) * (skSheet.strFactor / 100))
												+ Mathf.RoundToInt(monSheet.AGI(lvl) * (skSheet.agiFactor / 100));
		
		return totalSkillDamage;
	}
	
	public int ComputeSkillDamage(SkillSheet skSheet, MonsterBase monBase)
	{	
		int lvl = monBase.LVL;
		
		// This is the same sum as the MonsterSheet overload, but it reads BaseHP, BaseSP, BaseSTR
		// and BaseAGI directly instead of level-based stats.
		int totalSkillDamage = skSheet.skillDamage + Mathf.RoundToInt(monBase.BaseHP * (skSheet.hpFactor / 100))
												+ Mathf.RoundToInt(monBase.BaseSP * (skSheet.spFactor / 100))
												+ Mathf.RoundToInt(monBase.BaseSTR * (skSheet.strFactor / 100))
												+ Mathf.RoundToInt(monBase.BaseAGI * (skSheet.agiFactor / 100));
		
		return totalSkillDamage;
	}
	
	/// <summary>
	/// Returns four ints in a fixed order: target type, skill type, cost and range, with the enums
	/// cast to their underlying values. As in SkillInfo, the last matching entry wins and an
	/// unknown name falls back to entry 0, so skillSheet must not be empty.
	/// </summary>
	public int[] VerifySkill(string skillname)
	{
		int index = 0;
		
		for(int i = 0; i < skillSheet.Count; i++)
		{
			if(skillname == skillSheet[i].name)
			{
				index = i;
			}
		}
		
		int[] arry = { (int) skillSheet[index].targetType, 
					   (int) skillSheet[index].skillType, 
					   skillSheet[index].cost, 
					   (int) skillSheet[index].skillRange };
		
		return arry;
	}
	
	/// <summary>
	/// Returns the unlock level of the first entry with the name, whereas SkillInfo and VerifySkill
	/// take the last. It returns 0 when nothing matches.
	/// </summary>
	public int CheckLevelUnlock(string skillname)
	{
		int level = 0;
		
		for(int i = 0; i < skillSheet.Count; i++)
		{
			if(skillname == skillSheet[i].name)
			{
				return skillSheet[i].levelUnlocked;
			}
		}
		
		return level;
	}
	
	/// <summary>
	/// Places skills into fixed slots by unlock level 1, 3, 5, 7 -&gt; indices 0 to 3. Other levels
	/// are dropped, and two skills with the same level overwrite the slot. The result has at least
	/// the four slots; slots with no match stay null.
	/// </summary>
	public string[] SortSkillsByLevel(string[] str) 
	{
		// The array is sized to the input when there are more than four names, yet only slots 0 to
		// 3 are ever written.
		string[] arry = new string[Mathf.Max(str.Length, 4)];
		
		int[] levelArry = { 1,3,5,7 };
		
		int count = 0;
			
		for(int i = 0; i < str.Length; i++) 
		{
			for(int j = 0; j < skillSheet.Count; j++)
			{
				// Names absent from skillSheet place nothing. A sheet entry matched by several
				// input names is written to its slot each time.
				if(str[i] == skillSheet[j].name)
				{
					if(skillSheet[j].levelUnlocked == 1)
					{
						arry[0] = skillSheet[j].name;
					}
					
					if(skillSheet[j].levelUnlocked == 3)
					{
						arry[1] = skillSheet[j].name;
					}
					
					if(skillSheet[j].levelUnlocked == 5)
					{
						arry[2] = skillSheet[j].name;
					}
					
					if(skillSheet[j].levelUnlocked == 7)
					{
						arry[3] = skillSheet[j].name;
					}
				}
			}
		}
		
		return arry;
	}
	
	[ContextMenu("SortByName")] 
	public void SortByName()
	{
		// Uses List.Sort with the default comparer, so SkillSheet must supply its own ordering or
		// the sort throws. The list is reordered in place.
		skillSheet.Sort();	
	}
	
	[ContextMenu("GetSkillNames")]
	public void GetSkillNames()
	{
		// Each run appends to whatever skillNamesList already holds, one "name = " line per entry.
		for(int i = 0; i < skillSheet.Count; i++)
		{
			skillNamesList += skillSheet[i].name + " = \n";
		}
	}
	
	[ContextMenu("SetSKillRanges")]
	public void SetSKillRanges()
	{
		for(int i = 0; i < skillSheet.Count; i++)
		{
			// Only heal skills change, all to stationary; other entries keep their range.
			if(skillSheet[i].skillType == SkillType.heal)
			{
				skillSheet[i].skillRange = SkillRange.stationary;
			}		
		}
	}
	
	[ContextMenu("RemoveNamelessEntry")]
	public void RemoveNamelessEntry()
	{
		for(int i = 0; i < skillSheet.Count; i++)
		{
			// A null name does not equal string.Empty, so such entries are kept.
			if(skillSheet[i].name == string.Empty)
			{
				skillSheet.Remove(skillSheet[i]);
				// Steps back so the entry that moved into slot i is checked on the next pass.
				i--;
			}
		}
	}
	
	[ContextMenu("GenerateSkillSheet")]
	public void GenerateSkillSheet()
	{
		// The file sits directly in the project's data folder and is created first if it is
		// missing.
		string path = Application.dataPath + "/SkillsExport.csv";
		
		if(!File.Exists(path)) 
		{
			using(FileStream fs = File.Create(path))
			{
				byte[] bits = new System.Text.UTF8Encoding(true).GetBytes(string.Empty);
				fs.Write(bits, 0, bits.Length);
				
				fs.Close();
			}
		}
		
		// The file is opened for appending, so each run adds another header row and a full set of
		// rows after any earlier export.
		using(StreamWriter sw = File.AppendText(path)) 
		{
			string titleRow = "Skill Codename,"
							+ "Target Type,"
							+ "Skill Type,"
							+ "Level Unlocked,"
							+ "Mana Cost,"
							+ "Cooldown,"
							+ "Exp Reward When Used,"
							+ "Base Skill Damage,"
							+ "Bonus Damage based on Health,"
							+ "Bonus Damage based on Stamina,"
							+ "Bonus Damage based on Strength,"
							+ "Bonus Damage based on Agility,"
							+ "Skill Crit Chance,"
							+ "Skill Buff Duration,"
							+ "HP shielded by,"
							+ "STR increased by,"
							+ "AGI increased by,"
							+ "Damage increased by,"
							+ "Is Skill Lifesteal Buff,"
							+ "Status Ailment"
							;
				
			// The header's twenty columns follow the order in which ExportSkillSheet writes its
			// fields, so both must change together.
			sw.WriteLine(titleRow);
			
			for(int i = 0; i < skillSheet.Count; i++)
			{
				ExportSkillSheet(skillSheet[i], sw);
			}
		}
	}
	
	public void ExportSkillSheet(SkillSheet sSheet, StreamWriter sw)
	{
		// Every field is followed by a comma, so each row ends with one.
		string skillRow = sSheet.name + ",";
		
		// A target type or skill type outside the listed values writes no column, which shifts the
		// later fields one place left under the header.
		if(sSheet.targetType == TargetType.multi)
		{
			skillRow += "Multiple Targets" + ",";
		}
		
		if(sSheet.targetType == TargetType.self)
		{
			skillRow += "Self" + ",";
		}
		
		if(sSheet.targetType == TargetType.single)
		{
			skillRow += "Single Target" + ",";
		}
		
		if(sSheet.skillType == SkillType.damage)
		{
			skillRow += "Damage" + ",";
		}
		
		if(sSheet.skillType == SkillType.heal)
		{
			skillRow += "Heal" + ",";
		}
		
		skillRow += sSheet.levelUnlocked + ",";
		skillRow += sSheet.cost + ",";
		skillRow += sSheet.cooldown + " turns" + ",";
		skillRow += sSheet.expRewardWhenUsed + ",";
		skillRow += sSheet.skillDamage + ",";
		skillRow += sSheet.hpFactor + "%" + ",";
		skillRow += sSheet.spFactor + "%" + ",";
		skillRow += sSheet.strFactor + "%" + ",";
		skillRow += sSheet.agiFactor + "%" + ",";
		skillRow += sSheet.skillCrit + "%" + ",";
		skillRow += sSheet.skillBuff.skillDuration + " turns " + ",";
		skillRow += sSheet.skillBuff.hpBuffer + "% " + ",";
		skillRow += sSheet.skillBuff.strBuffer + "% " + ",";
		skillRow += sSheet.skillBuff.agiBuffer + "% " + ",";
		skillRow += sSheet.skillBuff.dmgBuffer + "% " + ",";
		skillRow += sSheet.skillBuff.isLifesteal + ",";
		
		// The ailment column is written only for these seven ailments; any other value ends the
		// row after the lifesteal column.
		if(sSheet.statusAilment == StatusAilment.bleed)
		{
			skillRow += "Inflicts Bleed by " + sSheet.statusAilmentChance + "%" + ",";
		}
	
		if(sSheet.statusAilment == StatusAilment.burn)
		{
			skillRow += "Inflicts Burn by " + sSheet.statusAilmentChance + "%" + ",";
		}
		
		if(sSheet.statusAilment == StatusAilment.curse)
		{
			skillRow += "Inflicts Curse by " + sSheet.statusAilmentChance + "%" + ",";
		}
		
		if(sSheet.statusAilment == StatusAilment.poison)
		{
			skillRow += "Inflicts Poison by " + sSheet.statusAilmentChance + "%" + ",";
		}
		
		if(sSheet.statusAilment == StatusAilment.slow)
		{
			skillRow += "Inflicts Slow by " + sSheet.statusAilmentChance + "%" + ",";
		}
		
		if(sSheet.statusAilment == StatusAilment.taunt)
		{
			skillRow += "Inflicts Taunt by " + sSheet.statusAilmentChance + "%" + ",";
		}
	
		if(sSheet.statusAilment == StatusAilment.stun)
		{
			skillRow += "Inflicts Stun by " + sSheet.statusAilmentChance + "%" + ",";
		}
				
		// Each row is logged to the console as well as written to the file.
		Debug.Log(skillRow);
		sw.WriteLine(skillRow);
	}
}
