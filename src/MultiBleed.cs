/*
 * Instant hit on every target. Damage is dealt in the loop with no per-target effect, so the base
 * class's hit effects and MultiDamage never run. FinishAttack follows half a second later.
 */
using UnityEngine;
using System.Collections;

public class MultiBleed : MultiDamageSkill
{
	public MultiBleed ()
	{
	}

	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log ("MultiBleed");
		Audio.Manager.PlaySound(soundClip);
		for (int x = 0; x < targets.Count; x ++) {
		
					// ComputeDamage is called once per target.
					if (targets[x].TakeDamage (ComputeDamage (), caster.Element, caster, isCrit))
						CheckStatusAilment (targets[x]);		
					
		}	
		StartCoroutine (DealDamage ());
	}
	
	public override IEnumerator DealDamage ()
	{	
		yield return new WaitForSeconds(0.5f);
		caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);
	}
	
}
