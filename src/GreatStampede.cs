/*
 * Area attack on every target. After SP is charged, a ground effect plays on this skill and one
 * GenericHitEffectRandom is sent at each target. Each hit reports to GreatStampedeDamage, which
 * finds its target by the hit's position in gos, deals damage and counts replies. The last reply
 * sends FinishAttack and clears gos and ctr for the next cast. The ground effect only frees itself
 * through RemoveGroundEffect and is not counted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GreatStampede : MultiDamageSkill
{
	public GreatStampede ()
	{
	}
	
	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log ("GreatStampede");
		StartCoroutine (DealDamage ());
	}
	
	public override IEnumerator DealDamage ()
	{	
		GameObject go = Resource.Manager.RequestObject ("GroundEffect", string.Empty, true);
		
		go.GetComponent<GroundEffect>().soundClip=soundClip;	
		
		go.GetComponent <GroundEffect> ().PlayAnimationModule (MyGO, MyGO, "RemoveGroundEffect", 0f);
		// gos[x] lines up with targets[x] only because gos is empty here, which the reset after
		// the last reply ensures.
		for (int x = 0; x < targets.Count; x ++) {
			gos.Add(Resource.Manager.RequestObject("GenericHitEffectRandom", string.Empty, true));
			gos[gos.Count-1].GetComponent <GenericHitEffectRandom> ().PlayAnimationModule (MyGO, targets[x].gameObject, "GreatStampedeDamage", 0f);
	
		}
		yield return null;
	}
	
	public void GreatStampedeDamage(GameObject go)
	{
		
		int index = 0;
		// Counted even for an object not in gos, which then deals no damage.
		ctr++;
		if(gos.Contains(go))
		{	
			index = gos.IndexOf(go);
			
			Resource.Manager.ReleaseObject(go);
			
			if (targets [index].TakeDamage (ComputeDamage(), caster.Element, caster, isCrit)) 
				CheckStatusAilment (targets [index]);	

		}
		// With three targets, the third reply makes ctr 3, equal to gos.Count, and ends the
		// attack.
		if(ctr==gos.Count)
		{
			caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);	
			gos = new List<GameObject>();	
			ctr=0;
		}
	}
	
	public void RemoveGroundEffect(GameObject go)
	{
		Resource.Manager.ReleaseObject (go);	
	}
}
