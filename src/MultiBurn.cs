/*
 * Burn on every target. A coroutine sends one pooled burn effect per target, and each reports to
 * MultiBurnEffectDamage. That handler maps the burn to its target by position in gos, deals damage
 * and counts replies until all are in. HellFire and HolyFire fill gos the same way and reuse this
 * handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MultiBurn : SkillBase
{
	
	/// <summary>
	/// Replies counted for the current burns.
	/// </summary>
	public int ctr;
	/// <summary>
	/// Target slot of the latest reply, kept as a field.
	/// </summary>
	public int index;
	
	/// <summary>
	/// Burns in target order, so gos[i] goes with targets[i].
	/// </summary>
	public List <GameObject> gos	=	new List <GameObject> ();

	public MultiBurn ()
	{
	}
	
	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log ("MultiBurn");
		Audio.Manager.PlaySound(soundClip);
		StartCoroutine (DealDamage ());
	}
	
	public virtual IEnumerator DealDamage ()
	{	
		
		for (int x = 0; x < targets.Count; x ++) {
			gos.Add(Resource.Manager.RequestObject("BurnEffect", string.Empty, true));
			gos[gos.Count-1].GetComponent <BurnEffect> ().PlayAnimationModule (MyGO, targets[x].gameObject, "MultiBurnEffectDamage", 0f);
			
		}	
		yield return null;
	}
	
	public void MultiBurnEffectDamage (GameObject go)
	{
		// If go is not in gos, index stays 0, and target 0 takes the hit. Burns may report back in
		// any order.
		index = 0;
		ctr++;
		if(gos.Contains(go))
		{	
			index = gos.IndexOf(go);
			
			Resource.Manager.ReleaseObject(go);
			
		}
		// Skips the damage when the slot is past the end of targets.
		if(index<targets.Count)
		if (targets [index].TakeDamage (ComputeDamage(), caster.Element, caster, isCrit)) 
				CheckStatusAilment (targets [index]);	

		// The count is compared to gos.Count, not targets.Count, and after the last reply both
		// fields are reset for the next cast.
		if(ctr==gos.Count)
		{
			caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);
			gos = new List<GameObject>();
			ctr=0;
		}
	}
}
