/*
 * Splits incoming damage: ModHP percent, rounded, is dealt to mb with the caster's element and the
 * rest goes on to the base shield; 40 damage at ModHP 25 sends 10 to mb and 30 on.
 */
using UnityEngine;

public class ReflectShield : Shield {

	public override float CheckBufferEffect (float dmg, MonsterBase mb)
	{		
		float reducedDmg = Mathf.RoundToInt(dmg * (skillModifier.ModHP/100f));
		float tempDmg;
		
		// Above 100 percent nothing goes on, while mb still takes the full reduced amount.
		if(reducedDmg > dmg)
		{
			tempDmg = 0;
		}
		else
		{
			tempDmg = dmg - reducedDmg;
		}
		
		mb.TakeDamage(reducedDmg, caster.Element, mb, false);
		return base.CheckBufferEffect(tempDmg, mb);
	}

	public override void changedTurn (int i)
	{
		base.changedTurn (i);

		// Plays the shield sound only when the turn belongs to the caster's side.
		if(Combat.Manager.currentTurn == caster.Affiliation)
		{ 
			Audio.Manager.PlaySound(soundClip);
		}

	}

}
