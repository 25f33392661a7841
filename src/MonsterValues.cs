/*
 * Snapshots one monster's stats from the Monster.Manager sheet into properties that only
 * subclasses can set. Each stat comes from calling the sheet's per-stat method at the monster's
 * currentLevel. The two Initialize overloads fill different sets. The name overload uses
 * playerGivenName and sets LVL. The index overload uses name, sets MonSide and the per-level
 * growth values, and leaves LVL unset.
 */
using UnityEngine;

public class MonsterValues {
	
	public virtual void Initialize (string name){
		// The name lookup gives a negative index when nothing matches, which leaves every property
		// at its default.
		int index = Monster.Manager.MonsterInfo(name);
		
		if(index > -1) {
			MonsterSheet mon = Monster.Manager.monSheet[index];
			this.MonsterName = mon.playerGivenName;
			// HP is the sheet's HP function evaluated at currentLevel at this moment; a later
			// level change in the sheet shows up here only after Initialize runs again.
			this.HP = mon.HP(mon.currentLevel);
			this.SP = mon.SP(mon.currentLevel);
			this.Element = mon.element;
			this.STR = mon.STR(mon.currentLevel);
			this.AGI = mon.AGI(mon.currentLevel);
			this.CRIT = mon.CRIT(mon.currentLevel);
			this.LVL = mon.currentLevel;
			this.EXP = mon.currentXP;
			this.TP = mon.currentTP;
			this.IdleAnim = mon.idle;
			this.AttackAnim = mon.attack;
			this.SkillList = mon.skillList;
		}
		
	}

	public virtual void Initialize (int monID){
		// The argument is used directly as the sheet index, and only negative values are rejected.
		int index = monID;
		
		if(index > -1) {
			MonsterSheet mon = Monster.Manager.monSheet[index];
			this.MonsterName = mon.name;
			this.HP = mon.HP(mon.currentLevel);
			this.SP = mon.SP(mon.currentLevel);
			this.Element = mon.element;
			this.MonSide = mon.monsterSide;
			this.STR = mon.STR(mon.currentLevel);
			this.AGI = mon.AGI(mon.currentLevel);
			this.CRIT = mon.CRIT(mon.currentLevel);
			this.HpPerLevel = mon.healthPerLevel;
			this.SpPerLevel = mon.staminaPerLevel;
			this.StrPerLevel = mon.strPerLevel;
			this.AgiPerLevel = mon.agiPerLevel;
			this.CritPerLevel = mon.critPerLevel;
			this.EXP = mon.currentXP;
			this.TP = mon.currentTP;
			this.IdleAnim = mon.idle;
			this.AttackAnim = mon.attack;
			this.SkillList = mon.skillList;
		}
		
	}

	public ElementAffinity Element {
		get;
		protected set;
	}

	public MonsterSide MonSide {
		get;
		protected set;
	}

	public string MonsterName {
		get;
		protected set;
	}

	public float HP {
		get;
		protected set;
	}

	public float SP {
		get;
		protected set;
	}

	public float STR {
		get;
		protected set;
	}

	public float AGI {
		get;
		protected set;
	}

	public float CRIT {
		get;
		protected set;
	}

	public float HpPerLevel {
		get;
		protected set;
	}

	public float SpPerLevel {
		get;
		protected set;
	}

	public float StrPerLevel {
		get;
		protected set;
	}
	
	public float AgiPerLevel {
		get;
		protected set;
	}

	public float CritPerLevel {
		get;
		protected set;
	}

	public int LVL {
		get;
		protected set;
	}

	public int EXP {
		get;
		protected set;
	}

	public int TP {
		get;
		protected set;
	}

	public string IdleAnim {
		get;
		protected set;
	}

	public string AttackAnim {
		get;
		protected set;
	}

	public string[] SkillList {
		get;
		protected set;
	}

}
