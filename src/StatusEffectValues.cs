/*
 * Records a skill's status ailment and its chance, along with the turn on which Initialize was
 * called.
 */
using UnityEngine;

public class StatusEffectValues {
    public int storedTurn = 0;

	public void Initialize (string name){
		
		int index = Skills.Manager.SkillInfo (name);
        SkillSheet skill = Skills.Manager.skillSheet[index];
		this.Ailment = skill.statusAilment;
		this.StatusEffectChance = skill.statusAilmentChance;
        storedTurn = Combat.Manager.turnCount;
	}

    /// <summary>
    /// Turns a length into an end turn counted from storedTurn: stored at 5 with duration 2 gives 5
    /// + 2 * 2 = 9.
    /// </summary>
    public int StatusEffectDuration(int duration){
        return this.storedTurn + (duration * 2);
    }

    public StatusAilment Ailment {
        get;
        private set;
    }

	public int StatusEffectChance {
		get;
		private set;
	}

}
