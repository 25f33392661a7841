/*
 * Status that lowers the target's STR by 20% for a duration of 5 and gives the same amount back on
 * removal.
 */
using UnityEngine;


public class Curse : StatusEffectBase {
	
	protected int tempVal=0;
	
	public override void CheckEffectIteration() {
		base.effectIteration = 1;
		if(target.StatusEffectCount<StatusEffectBase>()<base.effectIteration) {
			ApplyStatusEffect();
		}
		else {
			target.OrderedRemoveStatusAilment<Curse>();
		}
	}
	
	public override void PlayAnimation() {
		// Example: STR 52 loses round(10.4) = 10. tempVal keeps that 10, so removal adds back
		// exactly what was taken.
		tempVal = Mathf.RoundToInt(target.STR*0.2f);
		target.STR -= tempVal;
		base.statusAilmentDuration = 5;
	}
	
	public override void RemoveStatusEffect() {
		target.STR += tempVal;
		base.RemoveStatusEffect();
	}
}
