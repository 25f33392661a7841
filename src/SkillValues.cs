/*
 * Copies a single skill's combat figures from the Skills.Manager sheet, found by name, into
 * read-only properties. The values are fixed when Initialize runs and do not follow later sheet
 * changes.
 */
using UnityEngine;

public class SkillValues {
	private TargetType targetType;
	private SkillType skillType;

	public void Initialize (string name){
		
		int index = Skills.Manager.SkillInfo (name);
        SkillSheet skill = Skills.Manager.skillSheet[index];
		this.targetType = skill.targetType;
		this.skillType = skill.skillType;
        this.Damage = skill.skillDamage;
		this.HpFactor = skill.hpFactor;
		this.SpFactor = skill.spFactor;
		this.StrFactor = skill.strFactor;
		this.AgiFactor = skill.agiFactor;
		this.StatAilment = skill.statusAilment;
		this.Cost = skill.cost;
		// Cooldown holds the turn at which the skill is ready again, not a count: at turnCount 4
		// with cooldown 2 it is 4 + 2 * 2 = 8.
		this.Cooldown = Combat.Manager.turnCount + (skill.cooldown * 2);
		this.Crit = skill.skillCrit;
        this.SoundClip = skill.soundClip;
		this.ExpReward = skill.expRewardWhenUsed;
	}

    public string SoundClip {
        get;
        private set;
    }

	public float HpFactor {
		get;
		private set;
	}

	public float SpFactor {
		get;
		private set;
	}

	public float StrFactor {
		get;
		private set;
	}

	public float AgiFactor {
		get;
		private set;
	}

	public float Damage {
		get;
		private set;
	}

	public int Cost {
		get;
		private set;
	}

	public int Cooldown {
		get;
		private set;
	}

	public int Crit {
		get;
		private set;
	}

	public int ExpReward {
		get;
		private set;
	}

    public StatusAilment StatAilment{
        get;
        private set;
    }
	
}
