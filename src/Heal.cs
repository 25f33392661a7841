/*
 * Flat heal on the primary target. The coroutine adds ComputedFinalDamage to its health and plays
 * a pooled heal effect with no handler name. It then sends FinishAttack at once, without waiting
 * for the effect.
 */
using UnityEngine;
using System.Collections;

public class Heal : SkillBase
{

	public Heal ()
	{
	}
	
	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		StartCoroutine (DealDamage ());
	}
	
	public IEnumerator DealDamage ()
	{	
		float finalDamage = ComputedFinalDamage;

		// The computed value is applied as a raw amount, unlike the item heals, which take a share
		// of BaseHP.
		primaryTarget.RecoverHealth(finalDamage);
			
		Debug.Log ("Healed for " + Damage);

		GameObject	go	=	Resource.Manager.RequestObject("HpHeal", string.Empty, true);
		go.GetComponent<RecoverEffect>().soundClip=soundClip;
				go.GetComponent <RecoverEffect> ().PlayAnimationModule (MyGO, primaryTarget.gameObject, string.Empty, 0f);
	
		caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);
		
		yield return null;

	}
}
