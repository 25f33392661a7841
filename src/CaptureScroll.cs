/*
 * Charges SP and plays a sound, then after half a second hands the primary target to
 * Combat.Manager.PlayMonsterCapture. It sends no FinishAttack itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CaptureScroll : DamageSkill {
	
	public override void DealingDamage() 
	{
		caster.SP -= Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		
		PlayEffectsAnimation();
	}
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log("CaptureScroll");
		
		Audio.Manager.PlaySound(soundClip);
		
		StartCoroutine(DealDamage());
	}
	
	public IEnumerator DealDamage()
	{
		yield return new WaitForSeconds(0.5f);	
		
		Combat.Manager.PlayMonsterCapture(primaryTarget);
	}
}
