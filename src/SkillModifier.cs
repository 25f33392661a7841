/*
 * Loads a skill's buff values by name through Skills.Manager and exposes them read-only, with the
 * buff's end stored as an absolute turn. The stored end depends on Combat.Manager.turnCount at the
 * moment Initialize runs.
 */
using UnityEngine;

public class SkillModifier {
	private int duration;
	private int modHP, modSP, modSTR, modAGI, modDMG;

	public void Initialize (string name){
		
		int index = Skills.Manager.SkillInfo(name);
		SkillSheet skill = Skills.Manager.skillSheet[index];
        // Duration holds an end turn, not a length: at turnCount 10 with skillDuration 3 it
        // becomes 10 + 3 * 2 = 16.
        this.duration = Combat.Manager.turnCount + skill.skillBuff.skillDuration * 2;
        this.modHP = skill.skillBuff.hpBuffer;
        this.modSP = skill.skillBuff.spCostBuffer;
        this.modSTR = skill.skillBuff.strBuffer;
        this.modAGI = skill.skillBuff.agiBuffer;
        this.modDMG = skill.skillBuff.dmgBuffer;		
	}
	
	public int Duration {
		get { return duration; }
		private set {}
	}

    public int ModHP{
        get { return modHP; }
        private set { }
    }

    public int ModSP {
        get { return modSP; }
        private set { }
    }

    public int ModSTR {
        get { return modSTR; }
        private set { }
    }

    public int ModAGI {
        get { return modAGI; }
        private set { }
    }

    public int ModDMG {
        get { return modDMG; }
        private set { }
    }
	
}
