/*
 * Charges SP and fires a BakunawaLazerEffect at the primary target. Damage, the release of the
 * effect and the end of the caster's attack all happen in LazerEffectDamage, whose name is passed
 * to the effect as a string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BakunawaWaterBeam : SkillBase {

	public override void DealingDamage() 
	{
		caster.SP -= Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		
		PlayEffectsAnimation();
	}
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log("BakunawaWaterBeam");
		
		StartCoroutine(DealDamage());
	}
	
	public virtual IEnumerator DealDamage()
	{
		// The skill object is moved to the caster before this.MyGO is handed to the effect.
		MyTrans.position = caster.transform.position;
		
		GameObject lazerEffect = Resource.Manager.RequestObject("BakunawaLazerEffect", string.Empty, true);
				
		lazerEffect.GetComponent<LazerEffect>().soundClip = soundClip;	
		lazerEffect.GetComponent<LazerEffect>().PlayAnimationModule(this.MyGO, primaryTarget.gameObject, "LazerEffectDamage", 0);
		
		yield return null;
	}
	
	public void LazerEffectDamage(GameObject go)
	{
		// The ailment check follows only a TakeDamage that returns true.
		if(primaryTarget.TakeDamage(ComputeDamage(), caster.Element, caster, isCrit))
		{
			CheckStatusAilment(primaryTarget);
		}
		
		Resource.Manager.ReleaseObject(go);
		
		caster.SendMessage("FinishAttack", SendMessageOptions.DontRequireReceiver);
	}
}
