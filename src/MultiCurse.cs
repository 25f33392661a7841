/*
 * Curse on every target. A coroutine sends one curse effect per target, and each reports to
 * MultiCurseEffectDamage. That handler finds the target by the curse's position in gos, frees the
 * curse, deals damage and counts replies. The last reply sends FinishAttack and resets the list
 * and counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MultiCurse : SkillBase
{
	
	/// <summary>
	/// Replies received since the curses were spawned.
	/// </summary>
	public int ctr;
	/// <summary>
	/// Target slot of the latest reply; it is 0 when the reply is not in gos.
	/// </summary>
	public int index;
	
	/// <summary>
	/// Curses in target order, so gos[i] belongs to targets[i].
	/// </summary>
	public List <GameObject> gos	=	new List <GameObject> ();

	public MultiCurse ()
	{
	}
	
	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log ("MultiCurse");
		Audio.Manager.PlaySound(soundClip);
		StartCoroutine (DealDamage ());
	}
	
	public virtual IEnumerator DealDamage ()
	{	
		for (int x = 0; x < targets.Count; x ++) {
			gos.Add(Resource.Manager.RequestObject("CurseEffect", string.Empty, true));
			gos[gos.Count-1].GetComponent <CurseEffect> ().PlayAnimationModule (MyGO, targets[x].gameObject, "MultiCurseEffectDamage", 0f);
			
		}	
		yield return null;
	}
	
	public void MultiCurseEffectDamage (GameObject go)
	{
		
		index = 0;
		ctr++;
		// A reply from an object not in gos is counted but does no damage.
		if(gos.Contains(go))
		{	
			index = gos.IndexOf(go);

			Resource.Manager.ReleaseObject(go);
			
			if (targets [index].TakeDamage (ComputeDamage(), caster.Element, caster, isCrit)) 
				CheckStatusAilment (targets [index]);	

		}
		// With four targets, the fourth reply makes ctr 4 and ends the attack.
		if(ctr==gos.Count)
		{
			caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);
			gos = new List<GameObject>();
			ctr=0;
		}
	}
}
