/*
 * Fills the same properties as MonsterValues for a player-owned monster, reading from
 * MonsterCollection.Manager instead of Monster.Manager.
 */
using UnityEngine;

public class PlayerMonsterValues : MonsterValues {

	/// <summary>
	/// Unlike the base index overload, this one uses playerGivenName and sets LVL along with the
	/// side and per-level values. The inherited name overload still reads Monster.Manager.
	/// </summary>
	public override void Initialize (int playerMonID){
		int index = playerMonID;
		
		if(index > -1) {
			MonsterSheet mon = MonsterCollection.Manager.monSheet[index];
			this.MonsterName = mon.playerGivenName;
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
			this.LVL = mon.currentLevel;
			this.EXP = mon.currentXP;
			this.TP = mon.currentTP;
			this.IdleAnim = mon.idle;
			this.AttackAnim = mon.attack;
			this.SkillList = mon.skillList;
		}
		
	}

}
