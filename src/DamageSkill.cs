/*
 * Single-target hit. After SP is charged, a coroutine moves this skill to the caster, plays its
 * sound and sends a pooled hit effect at the primary target. GenericHitEffectDamage then applies
 * the damage, returns the effect to the pool and ends the attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DamageSkill : SkillBase
{
	public DamageSkill ()
	{
	}

	public override void DealingDamage ()
	{
		// Charges Cost plus the rounded buffer share, so Cost 10 with spCostBuffer 0.3 takes 10 +
		// 3 = 13 SP.
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		StartCoroutine (DealDamage ());
	}
	
	public virtual IEnumerator DealDamage ()
	{	
		MyTrans.position = caster.transform.position;
		Audio.Manager.PlaySound(soundClip);

		GameObject hitEffect;
		hitEffect = Resource.Manager.RequestObject ("GenericHitEffect", string.Empty, true);
		hitEffect.GetComponent <GenericHitEffect> ().PlayAnimationModule (MyGO, primaryTarget.gameObject, "GenericHitEffectDamage", 0f);
		
		yield return null;
	}

	public virtual void GenericHitEffectDamage (GameObject go)
	{
		if (primaryTarget.TakeDamage (ComputeDamage (), caster.Element, caster , isCrit))
			CheckStatusAilment (primaryTarget);
		
		Resource.Manager.ReleaseObject(go);
		
		caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);	
	}
}
