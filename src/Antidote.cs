/*
 * Charges SP and plays the skill's particle system, if one is set, then waits for it to finish.
 * After that it removes poison effects from the primary target, plays an HpHeal effect on it and
 * ends the caster's attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Antidote : SkillBase {

	public override void DealingDamage() 
	{
		caster.SP -= Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		
		PlayEffectsAnimation();
	}
	
	public virtual void PlayEffectsAnimation()
	{
		
		Debug.Log("Antidote");
		
		if(particleSystem != null)
		{
			particleSystem.Play(true);
		}		
		
		StartCoroutine(DealDamage());
	}
	
	public IEnumerator DealDamage()
	{
		if(particleSystem != null)
		{
			float t = 0;
			
			// A non-looping system is waited out until it stops by itself. A looping one is
			// stopped once t reaches one second of summed frame time.
			while(particleSystem.isPlaying)
			{
				if(particleSystem.loop)
				{
					t += Time.deltaTime;
					
					if(t >= 1)
					{
						particleSystem.Stop(true);
					}
				}
				yield return null;
			}
		}
		
		// Only effects whose ailment is poison are removed; all others stay on the target.
		List<StatusEffectBase> seb = primaryTarget.GetStatusEffects;
		
		for(int i = 0; i < seb.Count; i++)
		{
			if(seb[i].statusAilment == StatusAilment.poison)
			{
				seb[i].RemoveStatusEffect();
			}
		}
		
		Resource.Manager.RequestObject("HpHeal", string.Empty, true).GetComponent<RecoverEffect>().PlayAnimationModule(this.MyGO, primaryTarget.gameObject, string.Empty, 0);
		
		caster.SendMessage("FinishAttack", SendMessageOptions.DontRequireReceiver);
	}
}
