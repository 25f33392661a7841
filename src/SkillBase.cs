/*
 * A combat skill instance. Initializer binds caster and targets, loads the skill's numbers from
 * SkillValues under the GameObject's name, subscribes to Combat.changedTurn and adds to the
 * caster's experience bonus. ComputeDamage sums base damage and four terms, each scaling a caster
 * stat by the skill's factor over 100, then adds a possible critical bonus and the caster's boost.
 * PlayEffectsAnimation charges SP, turn changes keep the skill banned during its cooldown, and
 * CheckStatusAilment spawns the skill's ailment effect on a target.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SkillBase : Identity {    
	private SkillValues skillValues;
    public string skillname;
    public string soundClip;					//sound of the skill
    public ParticleSystem particleSystem;		//particle of the skill
    public MonsterBase caster;					//caster of the skill
    public MonsterBase primaryTarget;			//primary target of the skill
    public List<MonsterBase> targets;			//target/s of the skill
	protected bool isCrit;
	
    public virtual void Initializer(MonsterBase go, MonsterBase primary, List<MonsterBase> target){
		caster = go;
        primaryTarget = primary;
        targets = target;
        // This name is the key both for SkillValues and for the caster's ban and unban calls.
        skillname = gameObject.name;
		
		skillValues = new SkillValues();
        skillValues.Initialize(skillname);
		
		soundClip = skillValues.SoundClip;
        Combat.changedTurn += changedTurn;
        if (particleSystem != null){
            particleSystem.playOnAwake = false;
        }
		
		// This is added on every Initializer call, e.g. an ExpReward of 5 at caster level 3 adds
		// 8.
		caster.ExpBonus += skillValues.ExpReward + caster.LVL;
    }
	
	public int Cost{
		get{return skillValues.Cost;}
	}
	
	public int Cooldown{
		get{return skillValues.Cooldown;}
	}
	
	public float Damage{
		get{return skillValues.Damage;}
	}
	
	public float HpFactor{
		get{return Mathf.Round(caster.BaseHP * (skillValues.HpFactor/100));}
	}
	
	public float SpFactor{
		get{return Mathf.Round(caster.BaseSP * (skillValues.SpFactor/100));}
	}
	
	public float StrFactor{
		get{return Mathf.Round(caster.STR * (skillValues.StrFactor/100));}
	}
	
	public float AgiFactor{
		get{return Mathf.Round(caster.AGI * (skillValues.AgiFactor/100));}
	}
	
	public float ComputedFinalDamage{
		get{
			UnityEngine.Debug.Log("Damage " + Damage + " HpFactor " + HpFactor + " SpFactor " + SpFactor + " StrFactor " + StrFactor + " AgiFactor " + AgiFactor);
			return Mathf.Round(Damage + HpFactor + SpFactor + StrFactor + AgiFactor);
		}
	}

	public float CritFactor(float finalDamage){
		isCrit = false;
		int rand = UnityEngine.Random.Range(0, 100);
		// The roll of 0 to 99 is checked against Crit plus STR over a divisor drawn from 15 to 19.
		// With Crit 10, STR 45 and divisor 15 the threshold is 13, so 13 rolls in 100 crit.
		if(rand < skillValues.Crit + (caster.STR/UnityEngine.Random.Range(15,20))){
			isCrit = true;
			UnityEngine.Debug.Log(caster.gameObject + " critical trigger!");
			// A crit returns half the damage as the bonus, e.g. 40 gives 20. A miss returns 0 and
			// leaves isCrit false.
			return Mathf.RoundToInt(finalDamage*.5f);
		}else{
			return 0;
		}
	}

	public float ComputeDamage(){
		float damage = ComputedFinalDamage;
		damage += CritFactor(damage);
		// The boost is computed from damage that already includes any crit bonus.
		damage += caster.GetBoostCallback(damage);
		UnityEngine.Debug.Log("ComputeDamage> " + caster.gameObject + " uses " + gameObject.name + " dealing " + damage);
		return damage;
	}
	
    public virtual void DealingDamage(){}
    public virtual void PlayEffectsAnimation(){
		// E.g. cost 20 with spCostBuffer 0.25 takes 20 + 5 = 25 SP.
		caster.SP -= Cost +Mathf.RoundToInt(Cost * caster.spCostBuffer);
	}
    public virtual void changedTurn(int i){
        
        // With Cooldown 2, turn values up to 2 keep the skill banned. A value of 3 unbans it,
        // unsubscribes when Combat.Manager.CT is set, and returns an active object to the pool.
        if (Cooldown < i){
            caster.UnbanSkill(skillname);
            if (Combat.Manager.CT != null){
                Combat.changedTurn -= changedTurn;
            }
			if(gameObject != null && gameObject.activeSelf && Resource.Manager != null)
            Resource.Manager.ReleaseObject(gameObject);
        }else {
            caster.BanSkill(skillname);
            
        }
    }
	
	public void CheckStatusAilment(MonsterBase assignedTarget){
		GameObject obj = null;
		switch(skillValues.StatAilment){
		case StatusAilment.none: break;
		case StatusAilment.stun:
			obj = Resource.Manager.RequestObject("Stun", assignedTarget.transform, string.Empty, true);
			break;
		case StatusAilment.poison:
			obj = Resource.Manager.RequestObject("Poison", assignedTarget.transform, string.Empty, true);
			break;
		case StatusAilment.bleed:
			obj = Resource.Manager.RequestObject("Bleed", assignedTarget.transform, string.Empty, true);
			break;
		case StatusAilment.burn:
			obj = Resource.Manager.RequestObject("Burn", assignedTarget.transform, string.Empty, true);
			break;
		case StatusAilment.taunt:
			obj = Resource.Manager.RequestObject("Taunt", assignedTarget.transform, string.Empty, true);
			break;
		case StatusAilment.curse:
			obj = Resource.Manager.RequestObject("Curse", assignedTarget.transform, string.Empty, true);
			break;
		case StatusAilment.slow:
			obj = Resource.Manager.RequestObject("Slow", assignedTarget.transform, string.Empty, true);
			break;
		}
		// The effect is given this skill's name, so StatusEffectBase loads its values under the
		// same key. It is then moved under the effects panel at unit scale.
		if(obj != null){
			obj.GetComponent<StatusEffectBase>().Initializer(skillname, caster, assignedTarget);
			obj.transform.parent = Combat.Manager.effectsPanel;
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}
}
