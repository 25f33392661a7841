/*
 * Charges SP and plays a sound, then starts a FlashEffect toward the primary target while giving
 * the caster STR and AGI modifiers at once. Damage is dealt in RemoveFlashEffect, whose name is
 * handed to the effect. That method also releases the effect object and ends the caster's attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttackAndBuff : SkillBase {

	public override void DealingDamage() 
	{
		caster.SP -= Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		
		PlayEffectsAnimation();
	}
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log("AttackAndBuff");
		
		Audio.Manager.PlaySound(soundClip);
		
		StartCoroutine(DealDamage());
	}
	
	public IEnumerator DealDamage()
	{
		
		GameObject go = Resource.Manager.RequestObject("FlashEffect", string.Empty, true);
		// The callback is named by a string, so it and the RemoveFlashEffect method must be
		// renamed together.
		go.GetComponent<HolyFireEffect>().PlayAnimationModule(this.MyGO, primaryTarget.gameObject, "RemoveFlashEffect", 0);
		
		
		// Both modifiers take the caster as source and as target, so the caster buffs itself.
		go = Resource.Manager.RequestObject("StrModifier", Combat.Manager.effectsPanel, string.Empty, true);
		
		go.GetComponent<SkillModifierBase>().Initializer(this.skillname, caster, caster);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		
		go = Resource.Manager.RequestObject("AgiModifier", Combat.Manager.effectsPanel, string.Empty, true);
		
		go.GetComponent<SkillModifierBase>().Initializer(this.skillname, caster, caster);
		
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		
		yield return null;
	}
	
	public void RemoveFlashEffect(GameObject go)
	{
		// CheckStatusAilment runs only when TakeDamage returns true.
		if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
		{
			CheckStatusAilment(primaryTarget);
		}
		
		Resource.Manager.ReleaseObject(go);
		
		caster.SendMessage("FinishAttack", SendMessageOptions.DontRequireReceiver);
	}
}
