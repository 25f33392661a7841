/*
 * Damage-over-time status. On each turn of the afflicted side it removes 4% of the target's
 * BaseHP, at least 1, until its duration runs out.
 */
using UnityEngine;


public class Bleed : StatusEffectBase {
	
	public override void CheckEffectIteration() {
		base.effectIteration = 3;
		// Applied only while the target's StatusEffectCount is below 3; otherwise
		// OrderedRemoveStatusAilment<Bleed> is called instead.
		if(target.StatusEffectCount<StatusEffectBase>()<base.effectIteration) {
			ApplyStatusEffect();
		}
		else {
			target.OrderedRemoveStatusAilment<Bleed>();
		}
	}
	
	public override void PlayAnimation() {
		base.PlayAnimation();
		base.statusAilmentDuration = 3;
	}
	
	public override void triggerStatus(int i) {
		if(Combat.Manager.currentTurn == target.Affiliation)
		{
			turnCount+=1;
			if(statusEffectValues.StatusEffectDuration(base.statusAilmentDuration)<i) {
				RemoveStatusEffect();
			}
			else if(target!=null) {
				if(target.gameObject.activeSelf==false) {
					RemoveStatusEffect();
				}
				else {
					// Example: BaseHP 250 gives 10 damage. BaseHP 10 rounds 0.4 to 0, which the
					// floor below raises to 1.
					int physDmg = Mathf.RoundToInt(target.BaseHP*.04f);
					if(physDmg<=0) {
						physDmg=1;
					}
					target.HP-=physDmg;
					Debug.Log("bleed damage: "+physDmg +" turnCount: "+turnCount+" target: "+target.monstername);
					target.DisplayStatusText(this,physDmg);
				}
			}
		}
	}

	public override void RemoveStatusEffect() {
		base.RemoveStatusEffect();
	}
}
