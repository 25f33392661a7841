/*
 * Damage-over-time status. On each turn of the afflicted side it takes 4% of the target's BaseSP,
 * at least 1, from the target's HP.
 */
using UnityEngine;


public class Burn : StatusEffectBase {

	public override void CheckEffectIteration() {
		base.effectIteration = 3;
		if(target.StatusEffectCount<StatusEffectBase>()<base.effectIteration) {
			ApplyStatusEffect();
		}
		else {
			target.OrderedRemoveStatusAilment<Burn>();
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
			// The effect ends once i exceeds what StatusEffectDuration returns for the duration of
			// 3 set in PlayAnimation. An inactive target also ends it.
			if(statusEffectValues.StatusEffectDuration(base.statusAilmentDuration)<i) {
				RemoveStatusEffect();
			}
			else if(target!=null) {
				if(target.gameObject.activeSelf==false) {
					RemoveStatusEffect();
				}
				else {
					int physDmg = Mathf.RoundToInt(target.BaseSP*.04f);
					if(physDmg<=0) {
						physDmg=1;
					}
					target.HP-=physDmg;
					target.DisplayStatusText(this, physDmg);
				}
			}
		}
	}
	
	public override void RemoveStatusEffect() {
		base.RemoveStatusEffect();
	}
}
