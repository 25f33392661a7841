/*
 * Cuts incoming damage by ModHP percent of itself, rounded and floored at zero, passes the rest to
 * the base shield, and plays its sound on the caster's turn.
 */
using UnityEngine;

public class AbsorbShield : Shield {
	
	public override float CheckBufferEffect (float dmg, MonsterBase mb)
	{
		float newDmg;
		// With dmg 50 and ModHP 30, absorbedDmg is 15 and 35 goes on.
		float absorbedDmg = Mathf.RoundToInt(dmg * (skillModifier.ModHP/100f));
		
		if(absorbedDmg > dmg)
		{
			newDmg = 0;
		}
		else
		{
			newDmg = dmg - absorbedDmg;
		}
		
		return base.CheckBufferEffect(newDmg, mb);
	}
	
	public override void changedTurn (int i)
	{
		base.changedTurn(i);
			
		if(Combat.Manager.currentTurn == caster.Affiliation)
			Audio.Manager.PlaySound(soundClip);
	}
}
