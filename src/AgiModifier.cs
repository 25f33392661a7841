/*
 * Adds ModAGI percent of the target's AGI when applied, and removes that same stored amount
 * afterwards.
 */
using UnityEngine;

public class AgiModifier : SkillModifierBase {
	
	float addedAgi;
	
	public override void PlayAnimation()
	{
		addedAgi = target.AGI * (skillModifier.ModAGI/100f);
		target.AGI += addedAgi;
	}
	
	public override void RemoveStatChanges()
	{
		target.AGI -= addedAgi;
		base.RemoveStatChanges();
	}
}
