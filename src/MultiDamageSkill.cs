/*
 * Base for hits on every target. A coroutine sends one generic hit effect per target, and
 * MultiDamage tallies their replies, damaging targets[i] for the reply from gos[i]. Subclasses
 * reuse gos and ctr with their own spawn loops and handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MultiDamageSkill : SkillBase
{
	
	/// <summary>
	/// Replies received since the last reset.
	/// </summary>
	public int ctr;

	/// <summary>
	/// Protected so subclasses can fill it, with one entry per target in target order.
	/// </summary>
	protected List <GameObject> gos	=	new List <GameObject> ();
	public MultiDamageSkill ()
	{
	}

	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Audio.Manager.PlaySound(soundClip);
		StartCoroutine (DealDamage ());
	}
	
	public virtual IEnumerator DealDamage ()
	{	
		Debug.Log("Skill Name: " + this.gameObject.name);
		for (int x = 0; x < targets.Count; x ++) {
			gos.Add(Resource.Manager.RequestObject("GenericHitEffect", string.Empty, true));
			gos[gos.Count-1].GetComponent <GenericHitEffect> ().PlayAnimationModule (MyGO, targets[x].gameObject, "MultiDamage", 0f);
			
		}	
		yield return null;
	}

	
	public void MultiDamage(GameObject go)
	{
		
		int index = 0;
		ctr++;
		// IndexOf gives the spawn position, which is also the target's position in targets.
		if(gos.Contains(go))
		{	
			index = gos.IndexOf(go);
			
			Resource.Manager.ReleaseObject(go);
			
			if (targets [index].TakeDamage (ComputeDamage(), caster.Element, caster, isCrit)) 
				CheckStatusAilment (targets [index]);	
			
		}
		// With two targets, the first reply leaves ctr at 1 of 2, and the second ends the attack
		// and resets both fields.
		if(ctr==gos.Count)
		{
			caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);
			gos = new List<GameObject>();
			ctr=0;
		}
	}
}
