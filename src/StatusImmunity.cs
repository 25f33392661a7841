/*
 * Sets the target's status immunity while applied and clears it on removal, before the base
 * removal runs.
 */
using UnityEngine;

public class StatusImmunity : SkillModifierBase
{
	public override void PlayAnimation ()
	{
		target.StatusImmunity = true;
	}
	
	public override void RemoveStatChanges ()
	{
		target.StatusImmunity = false;
		
		base.RemoveStatChanges();
	}
}
