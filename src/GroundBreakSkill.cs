/*
 * Single-target ground strike. A coroutine moves this skill to the caster, plays the sound and
 * starts two pooled effects side by side: a ground effect on this skill and a hit effect on the
 * primary target. Only the hit's handler deals damage and sends FinishAttack. The ground effect's
 * handler just returns it to the pool.
 */
using UnityEngine;
using System.Collections;

public class GroundBreakSkill : SkillBase
{
	public GroundBreakSkill ()
	{
	}

	public override void DealingDamage ()
	{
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
		GameObject	go	=	Resource.Manager.RequestObject("GroundEffect", string.Empty, true);
		go.GetComponent<GroundEffect>().soundClip=soundClip;
		go.GetComponent <GroundEffect> ().PlayAnimationModule (MyGO, MyGO, "RemoveGroundEffect", 0f);
		
		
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
		
		// FinishAttack is sent without regard to whether RemoveGroundEffect has run yet.
		caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);
	}
	
	public void RemoveGroundEffect(GameObject go)
	{
		Resource.Manager.ReleaseObject (go);	
	}
}
