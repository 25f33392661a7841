/*
 * Ground strike on every target. A ground effect plays on this skill while one generic hit effect
 * per target starts at once. The hits report to MultiGroundDamage, which damages the target at the
 * hit's position in gos and ends the attack after the last reply. The ground effect frees itself
 * through RemoveGroundEffect and is left out of the count.
 */
using UnityEngine;
using System.Collections;

public class MultiGroundBreakSkill : MultiDamageSkill
{
	public MultiGroundBreakSkill ()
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
	
	/// <summary>
	/// Declared virtual rather than override, so it hides MultiDamageSkill's DealDamage; this
	/// class's PlayEffectsAnimation starts this version.
	/// </summary>
	public virtual IEnumerator DealDamage ()
	{	
		GameObject	go	=	Resource.Manager.RequestObject("GroundEffect", string.Empty, true);
		go.GetComponent<GroundEffect>().soundClip=soundClip;
		go.GetComponent <GroundEffect> ().PlayAnimationModule (MyGO, MyGO, "RemoveGroundEffect", 0f);
		
		// Appends to the inherited gos, which is empty after the previous cast's reset.
		for (int x = 0; x < targets.Count; x ++) {
			
			gos.Add(Resource.Manager.RequestObject("GenericHitEffect", string.Empty, true));
			gos[gos.Count-1].GetComponent <GenericHitEffect> ().PlayAnimationModule (MyGO, targets[x].gameObject, "MultiGroundDamage", 0f);
		}		
		
		yield return null;
	}
	
	public void MultiGroundDamage(GameObject go)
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
		// The ground effect is not in gos, so FinishAttack can arrive before RemoveGroundEffect
		// runs.
		if(ctr==gos.Count)
		{
			caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);	
			gos = new System.Collections.Generic.List<GameObject>();	
			ctr=0;
		}
	}
	
	public void RemoveGroundEffect(GameObject go)
	{
		Resource.Manager.ReleaseObject (go);	
	}
}
