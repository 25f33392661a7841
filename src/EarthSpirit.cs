/*
 * Single-target skill that runs without a coroutine. After charging SP it plays the sound and
 * sends a pooled effect, driven through its BurnEffect component, at the primary target.
 * EarthEffectDamage then deals the damage, frees the effect and sends FinishAttack.
 */
using UnityEngine;

public class EarthSpirit : SkillBase
{
	public EarthSpirit ()
	{
	}
	
	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log ("EarthSpirit");
		Audio.Manager.PlaySound(soundClip);
		GameObject go;
		go = Resource.Manager.RequestObject ("EarthSpiritEffect", string.Empty, true);
		go. GetComponent <BurnEffect> ().PlayAnimationModule (MyGO, primaryTarget.gameObject, "EarthEffectDamage", 0f);
	}
	
	public virtual void EarthEffectDamage (GameObject go)
	{
		// The status ailment check runs only when TakeDamage returns true.
		if (primaryTarget.TakeDamage (ComputeDamage(), caster.Element, caster, isCrit)) 
			CheckStatusAilment (primaryTarget);	
		
		Resource.Manager.ReleaseObject(go);
		
		caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);
	}	
}
