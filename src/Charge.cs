/*
 * Registers CheckBufferEffect as the target's boost callback until RemoveStatChanges. It adds
 * ModDMG percent, rounded: 100 damage with ModDMG 25 becomes 125.
 */
using UnityEngine;


public class Charge : Shield
{
	public override void PlayAnimation ()
	{
		target.SetBoostCallback = CheckBufferEffect;
	}

	public override void RemoveStatChanges ()
	{
		target.RemoveBoostCallback = CheckBufferEffect;
		base.RemoveStatChanges ();
	}
	
	public override float CheckBufferEffect (float dmg, MonsterBase mb)
	{
		return dmg + Mathf.Round(dmg*(skillModifier.ModDMG*.01f));
	}
}
