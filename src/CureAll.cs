using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Charges SP, plays the particle system if one is set and waits for it to end. It then clears
/// every status effect from the primary target, plays an HpHeal effect and adds a StatusImmunity
/// modifier from the caster to the target. Finally it ends the caster's attack.
/// </summary>
public class CureAll : SkillBase {

	public override void DealingDamage() 
	{
		caster.SP -= Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		
		PlayEffectsAnimation();
	}
	
	public virtual void PlayEffectsAnimation()
	{
		
		Debug.Log("CureAll");
		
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
			
			// Looping systems are stopped once t reaches one second of summed frame time.
			// Otherwise the wait lasts until the system stops playing by itself.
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
		
		List<StatusEffectBase> statusEffects = primaryTarget.GetStatusEffects;
		
		// Backwards, as RemoveStatusEffect takes the entry out of this list.
		for(int i = statusEffects.Count - 1; i >= 0; i--)
		{
			statusEffects[i].RemoveStatusEffect();
		}
		
		Resource.Manager.RequestObject("HpHeal", string.Empty, true).GetComponent<RecoverEffect>().PlayAnimationModule(this.MyGO, primaryTarget.gameObject, string.Empty, 0);
		
		// The modifier is parented to the effects panel on request, and its scale is reset to 1
		// afterwards.
		GameObject go = Resource.Manager.RequestObject("StatusImmunity", Combat.Manager.effectsPanel, string.Empty, true);
				
		go.GetComponent<SkillModifierBase>().Initializer(this.skillname, caster, primaryTarget);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		
		caster.SendMessage("FinishAttack", SendMessageOptions.DontRequireReceiver);
	}
}
