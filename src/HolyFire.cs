/*
 * Area burn in two steps. A HolyFire effect is played on this skill first. Its handler,
 * RemoveHolyFireEffect, returns it to the pool and then sends a burn at each target. From there
 * the inherited MultiBurnEffectDamage tallies the replies, deals damage and sends FinishAttack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HolyFire : MultiBurn
{
	public HolyFire ()
	{
	}
	
	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log ("HolyFire");
		Audio.Manager.PlaySound(soundClip);
		StartCoroutine (DealDamage ());
	}
	
	/// <summary>
	/// Declared virtual instead of override, so it hides MultiBurn's DealDamage rather than
	/// replacing it.
	/// </summary>
	public virtual IEnumerator DealDamage ()
	{	

		GameObject go = Resource.Manager.RequestObject ("HolyFireEffect", string.Empty, true);
		
		go.GetComponent <HolyFireEffect> ().PlayAnimationModule (MyGO, MyGO, "RemoveHolyFireEffect", 0f);
		
		yield return null;
	}
	
	public void RemoveHolyFireEffect (GameObject go)
	{
		Resource.Manager.ReleaseObject (go);
		// Appends to the inherited gos, which must be empty here so each burn's position matches
		// its target.
		for (int x = 0; x < targets.Count; x ++) {
			gos.Add(Resource.Manager.RequestObject("BurnEffect", string.Empty, true));
			gos[gos.Count-1].GetComponent <BurnEffect> ().PlayAnimationModule (MyGO, targets[x].gameObject, "MultiBurnEffectDamage", 0f);
			
		}
	}
	
}
