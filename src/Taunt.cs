/*
 * Raises the target's spCostBuffer by 0.2 for a duration of 7, and takes it back when removed.
 */
using UnityEngine;

public class Taunt : StatusEffectBase {
	
	public override void CheckEffectIteration ()
	{
		effectIteration = 1;
		
		// With effectIteration at 1, this applies only when the target's StatusEffectBase count is
		// zero; otherwise Taunt is removed from the target.
		if(target.StatusEffectCount<StatusEffectBase>() < effectIteration)
		{
			ApplyStatusEffect();
		}
		
		else
		{
			target.OrderedRemoveStatusAilment<Taunt>();
		}
	}
	
	public override void PlayAnimation ()
	{
		base.PlayAnimation();
		
		target.spCostBuffer += 0.2f;
		statusAilmentDuration = 7;
	}
	
	public override void RemoveStatusEffect ()
	{
		// Takes back the 0.2 that PlayAnimation added.
		target.spCostBuffer -= 0.2f;
		
		base.RemoveStatusEffect ();
	}
}
