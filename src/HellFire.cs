/*
 * Two-stage area burn. One HellFire effect plays on this skill, and when it reports to
 * RemoveHellFireEffect it is freed and one burn is spawned per target. The burns report to
 * MultiBurnEffectDamage, inherited from MultiBurn, which deals damage and finishes the attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HellFire : MultiBurn
{
	public HellFire ()
	{
	}
	
	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log ("HellFire");
		Audio.Manager.PlaySound(soundClip);
		StartCoroutine (DealDamage ());
	}
	
	/// <summary>
	/// Declared virtual instead of override, so it hides MultiBurn's DealDamage; this class's
	/// PlayEffectsAnimation starts this version.
	/// </summary>
	public virtual IEnumerator DealDamage ()
	{	

		GameObject go = Resource.Manager.RequestObject ("HellFireEffect", string.Empty, true);
		
		go.GetComponent <HellFireEffect> ().PlayAnimationModule (MyGO, MyGO, "RemoveHellFireEffect", 0f);

		yield return null;
	}
	
	public void RemoveHellFireEffect (GameObject go)
	{
		Resource.Manager.ReleaseObject (go);
		for (int x = 0; x < targets.Count; x ++) {
			gos.Add(Resource.Manager.RequestObject("BurnEffect", string.Empty, true));
			gos[gos.Count-1].GetComponent <BurnEffect> ().PlayAnimationModule (MyGO, targets[x].gameObject, "MultiBurnEffectDamage", 0f);
			
		}
	}
	
}
