/*
 * Lowers STR by 10 percent, rounded, and adds the same amount back on removal; STR 70 loses 7.
 */
using UnityEngine;

public class Weaken : SkillModifierBase
{
	private int tempVal;
	
	public override void PlayAnimation ()
	{
		tempVal = Mathf.RoundToInt(target.STR *-0.1f);
		target.STR += tempVal;
	}
	
	public override void RemoveStatChanges ()
	{
		target.STR-= tempVal;
		
		base.RemoveStatChanges();
	}
}
