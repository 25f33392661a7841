/*
 * Adds ModSTR percent of current STR and subtracts the same stored amount on removal; STR 80 at
 * ModSTR 25 gains 20.
 */
using UnityEngine;

public class StrModifier : SkillModifierBase
{
	private float addedStr;
	
	public override void PlayAnimation ()
	{
		addedStr = target.STR * (skillModifier.ModSTR/100f);
		target.STR += addedStr;
	}
	
	public override void RemoveStatChanges ()
	{
		target.STR-= addedStr;
		
		base.RemoveStatChanges();
	}
}
