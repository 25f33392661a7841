/*
 * Stun status with a duration of 1. On each trigger during the target's side's turn it counts the
 * turn, then either removes itself once the computed duration is below the trigger value or takes
 * 2 percent of current HP, at least 1. It is applied only when the target counts no effects and is
 * not already stunned; otherwise a Stun is removed.
 */
using UnityEngine;

public class Stun : StatusEffectBase {
	public override void CheckEffectIteration ()
	{
		effectIteration = 1;
		
		if(target.StatusEffectCount<StatusEffectBase>() < effectIteration)
		{
			if(!target.CheckStatusEffect(StatusAilment.stun))
			{
				ApplyStatusEffect();
			}
		}
		
		else
		{
			target.OrderedRemoveStatusAilment<Stun>();
		}
	}
	
	public override void PlayAnimation ()
	{
		base.PlayAnimation();
		
		statusAilmentDuration = 1;
	}
	
	public override void triggerStatus (int i)
	{
		if(Combat.Manager.currentTurn == target.Affiliation)
		{
			turnCount++;
			
			if(statusEffectValues.StatusEffectDuration(statusAilmentDuration) < i)
			{
				RemoveStatusEffect();	
			}
			
			else
			{
				if(target != null)
				{
					// An inactive target loses the stun at once and takes no damage.
					if(!target.gameObject.activeSelf)
					{
						RemoveStatusEffect();
						return;
					}
					
					// HP 120 gives 2.4, rounded to 2; HP 20 gives 0.4, rounded to 0 and then
					// raised to 1.
					int dmg = Mathf.RoundToInt(target.HP *0.02f);
					
					if(dmg <= 0)
					{
						dmg = 1;
					}
					
					target.HP -= dmg;
					target.DisplayStatusText(this, dmg);
				}
			}
		}
	}
	
	public override void RemoveStatusEffect ()
	{
		base.RemoveStatusEffect();
	}
}
