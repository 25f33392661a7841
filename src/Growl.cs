/*
 * Growl followed by curses. After SP is charged, a growl effect plays on the caster, and its
 * handler sends one curse effect per target. Each curse reports to MultiCurseEffectDamage, which
 * damages the matching target and counts replies. Once all replies are in, it sends FinishAttack
 * and resets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Growl : SkillBase
{
		
	/// <summary>
	/// Replies received for the current set of curses; it is reset to 0 together with gos.
	/// </summary>
	public int ctr;
	/// <summary>
	/// Target slot of the latest reply; it is 0 when the reply is not in gos.
	/// </summary>
	public int index;
		
	/// <summary>
	/// Curse effects in spawn order, so gos[i] belongs to targets[i].
	/// </summary>
	public List <GameObject> gos	=	new List <GameObject> ();

	public Growl ()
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

		MyTrans.position = caster.transform.position;
		
		GameObject go = Resource.Manager.RequestObject ("GrowlEffect", string.Empty, true);
		
		go.GetComponent <GrowlEffect> ().PlayAnimationModule (MyGO, caster.gameObject, "GrowlEffectDamage", 0f);
	}

	/// <summary>
	/// Reached by name from the growl effect, which goes back to the pool; it spawns one curse per
	/// target, in targets order.
	/// </summary>
	public virtual IEnumerator GrowlEffectDamage (GameObject growl)
	{	
		Resource.Manager.ReleaseObject(growl);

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
		// An object not in gos still counts toward ctr but deals no damage.
		if(gos.Contains(go))
		{	
			index = gos.IndexOf(go);

			Resource.Manager.ReleaseObject(go);
			
			if (targets [index].TakeDamage (ComputeDamage(), caster.Element, caster, isCrit)) 
				CheckStatusAilment (targets [index]);	

		}
		// With two targets, the second reply makes ctr 2 and ends the attack. With no targets no
		// curse spawns, so this handler is never reached.
		if(ctr==gos.Count)
		{
			caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);
			gos = new List<GameObject>();
			ctr=0;
		}
	}
}
