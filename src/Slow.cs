/*
 * Status effect that lowers AGI by 20 percent, rounded, for a duration of 5 and gives back the
 * same stored amount on removal; AGI 50 loses 10.
 */
using UnityEngine;

public class Slow : StatusEffectBase {
	
	/// <summary>
	/// Protected so subclasses can set it and reuse the restore in RemoveStatusEffect.
	/// </summary>
	protected int tempVal;

	public override void CheckEffectIteration ()
	{
		effectIteration = 1;
		
		// Applies only when the target counts no StatusEffectBase effects; otherwise a Slow is
		// removed in order instead.
		if(target.StatusEffectCount<StatusEffectBase>() < effectIteration)
		{
			ApplyStatusEffect();
		}
		
		else
		{
			target.OrderedRemoveStatusAilment<Slow>();
		}
	}
	
	public override void PlayAnimation ()
	{
		tempVal = Mathf.RoundToInt(target.AGI *0.2f);
		target.AGI -= tempVal;
		statusAilmentDuration = 5;
	}
	
	public override void RemoveStatusEffect ()
	{
		target.AGI += tempVal;
		
		base.RemoveStatusEffect ();
	}
}
