using UnityEngine;

public class Taunt : StatusEffectBase {
	
	public override void CheckEffectIteration ()
	{
		effectIteration = 1;
		
		// The SP cost increase is added before the apply-or-remove check, even when the taunt is
		// not applied.
		target.spCostBuffer += 0.2f;
		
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
		
		statusAilmentDuration = 7;
	}
	
	public override void RemoveStatusEffect ()
	{
		// Takes back the 0.2 that CheckEffectIteration added.
		target.spCostBuffer -= 0.2f;
		
		base.RemoveStatusEffect ();
	}
}
