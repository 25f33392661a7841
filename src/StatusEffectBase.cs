/*
 * A pooled status effect that a skill places on a target. Initializer loads values under the
 * skill's name, subscribes to Combat's triggerStatus and beginBattle, and adds itself to the
 * target on a successful roll. Whether the target's list then holds it decides if the object
 * stays. On turns of the target's side, triggerStatus counts turns and shows status text until the
 * duration passes or the target goes inactive, and beginBattle hides or shows the child particles.
 */
using UnityEngine;
using System;

public class StatusEffectBase : Identity {
	protected StatusEffectValues statusEffectValues;
	protected int effectIteration;
	protected int turnCount;
	protected int statusAilmentDuration;
	public string skillname;
	public StatusAilment statusAilment;
	public MonsterBase caster;
	public MonsterBase target;
	private ParticleSystem ps;
	
	public void Initializer(string sname, MonsterBase go, MonsterBase tar){
		caster = go;
		target = tar;
		skillname = sname;
		
		statusEffectValues = new StatusEffectValues();
        statusEffectValues.Initialize(skillname);
		
		Combat.triggerStatus += triggerStatus;
		Combat.beginBattle += beginBattle;
		if(ps == null){
			ps = GetComponentInChildren<ParticleSystem>();
		}
		
		// The roll is 0 to 98. Immune targets, a failed roll, or a target at the effect's cap release
		// the effect at once, without RemoveStatusEffect, whose overrides give back what was never
		// taken.
		int roll = UnityEngine.Random.Range(0, 99);
		if(roll < statusEffectValues.StatusEffectChance && !target.StatusImmunity){
			CheckEffectIteration();
		}
		if(!target.GetStatusEffects.Contains(this)){
			Combat.triggerStatus -= triggerStatus;
			Combat.beginBattle -= beginBattle;
			Resource.Manager.ReleaseObject(gameObject);
		}
	}
	public virtual void CheckEffectIteration(){
		// While the target's StatusEffectBase count is below effectIteration the effect is added
		// directly. Otherwise one effect is first taken off through OrderedRemoveStatusAilment, so
		// this one is still applied.
		if(target.StatusEffectCount<StatusEffectBase>() < effectIteration){
			ApplyStatusEffect();
		}else{
			target.OrderedRemoveStatusAilment<StatusEffectBase>();
			ApplyStatusEffect();
		}
	}
	public void ApplyStatusEffect(){
		statusAilment = statusEffectValues.Ailment;
		target.AddStatusAilment = this;
		if(ps != null){
			ps.gameObject.SetActive(true);
		}
		PlayAnimation();
		// turnCount restarts here, so it counts only turns since this application.
		turnCount = 0;
	}
	public virtual void PlayAnimation(){}
	public virtual void triggerStatus(int i){
		if(Combat.Manager.currentTurn == target.Affiliation){
			turnCount ++;
			
			// E.g. a duration of 3 keeps the effect for turn values up to 3 and removes it at 4.
			if(statusEffectValues.StatusEffectDuration(statusAilmentDuration) < i){
				RemoveStatusEffect();
			}else if(target != null){
				if(!target.gameObject.activeSelf){
					RemoveStatusEffect();
				}else{
					target.DisplayStatusText(this, 0);
				}
			}
		}
	}
	
	public virtual void RemoveStatusEffect(){
		if(Combat.Manager.TS != null){
			Combat.triggerStatus -= triggerStatus;
		}
		Combat.beginBattle -= beginBattle;
		if(target != null && target.gameObject.activeSelf){
			// Only an active target is asked to drop the effect, but the object goes back to the
			// pool either way.
			target.RemoveStatusAilment = this;
		}
		if(Resource.Manager != null)
		Resource.Manager.ReleaseObject(gameObject);
	}
	
	public void beginBattle(bool boo){
		BattleBegin(boo);
	}
	
	public void BattleBegin(bool boo){
		if(ps != null && boo){
			ps.gameObject.SetActive(false);
		}else if(ps != null){
			ps.gameObject.SetActive(true);
		}
	}
	
	public void AnimateFloatingText(string text, string iconName, Color color){
		FloatingText fltext = Resource.Manager.RequestObject("FloatingText", MyTrans, string.Empty, true).GetComponent<FloatingText>();
		fltext.transform.localScale = new Vector3(.004f, .004f, .004f);
		fltext.toPos = .5f;
		fltext.PlayFloatingText(text, .3f, 2f, FloatingTextDirection.up, iconName, color);
	}
}
