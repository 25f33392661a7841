/*
 * Single-target shot. A coroutine moves this skill to the caster and launches a pooled laser
 * effect at the primary target. LazerEffectDamage then deals the hit, frees the effect and sends
 * FinishAttack.
 */
using UnityEngine;
using System.Collections;

public class ElementalShot : SkillBase
{
	public ElementalShot()
	{
	}
	
	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log ("ElementalShot");
		StartCoroutine (DealDamage ());
	}
	
	public virtual IEnumerator DealDamage ()
	{	
		MyTrans.position = caster.transform.position;

		GameObject go = Resource.Manager.RequestObject ("LazerEffect", string.Empty, true);
		// The clip is handed to the effect, and this class makes no PlaySound call of its own.
		go.GetComponent<LazerEffect> ().soundClip = soundClip;
		go.GetComponent <LazerEffect> ().PlayAnimationModule (MyGO, primaryTarget.gameObject, "LazerEffectDamage", 0f);
		// StartCoroutine runs the body above at once, and this yield only ends the coroutine a
		// frame later.
		yield return null;
	}

	
	public void LazerEffectDamage(GameObject go)
	{		

		if (primaryTarget.TakeDamage (ComputeDamage(), caster.Element, caster, isCrit)) 
			CheckStatusAilment (primaryTarget);	
		
		Resource.Manager.ReleaseObject(go);
		
		caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);	
	}

}
