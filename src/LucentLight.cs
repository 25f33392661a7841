/*
 * Two-stage area hit that keeps its own counters. A LunarLight effect plays on this skill, and its
 * handler frees it and sends one generic hit effect per target. Each hit reports to MultiDamage,
 * which damages the matching target and counts replies. The last reply sends FinishAttack and
 * empties gos and ctr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LucentLight : SkillBase
{
	
	/// <summary>
	/// Replies received since the hits were spawned.
	/// </summary>
	public int ctr;

	/// <summary>
	/// Hit effects in target order, so gos[i] hits targets[i].
	/// </summary>
	protected List <GameObject> gos	=	new List <GameObject> ();
	
	public LucentLight ()
	{
	}
	
	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log ("LucentLight");
		Audio.Manager.PlaySound(soundClip);
		StartCoroutine (DealDamage ());
	}
	
	public virtual IEnumerator DealDamage ()
	{	
		GameObject go = Resource.Manager.RequestObject ("LunarLightEffect", string.Empty, true);
		
		go.GetComponent <LunarLightEffect> ().PlayAnimationModule (MyGO, MyGO, "RemoveLunarLightEffect", 0f);
		
		yield return null;
	}
	
	public void RemoveLunarLightEffect (GameObject go)
	{
		Resource.Manager.ReleaseObject (go);
		// The loop appends to gos, so gos must be empty here for the positions to line up with
		// targets.
		for (int x = 0; x < targets.Count; x ++) {
			gos.Add(Resource.Manager.RequestObject("GenericHitEffect", string.Empty, true));
			gos[gos.Count-1].GetComponent <GenericHitEffect> ().PlayAnimationModule (MyGO, targets[x].gameObject, "MultiDamage", 0f);
			
		}
	}
	
	public void MultiDamage(GameObject go)
	{
		
		int index = 0;
		ctr++;
		if(gos.Contains(go))
		{	
			index = gos.IndexOf(go);

			Resource.Manager.ReleaseObject(go);

			if (targets [index].TakeDamage (ComputeDamage(), caster.Element, caster, isCrit)) 
				CheckStatusAilment (targets [index]);	

		}
		// With three targets, the third reply brings ctr to 3 and ends the attack.
		if(ctr==gos.Count)
		{
			caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);	
			gos = new List<GameObject>();	
			ctr=0;
		}
	}
}
