/*
 * Percentage heal for one target. The coroutine reads ComputedFinalDamage as a percent of the
 * target's BaseHP and restores that many points. It then plays a heal effect and sends
 * FinishAttack straight away.
 */
using UnityEngine;
using System.Collections;

public class ItemHeal : SkillBase
{
	public ItemHeal ()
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
		
		
		
			// For example, BaseHP 200 with a value of 25 gives RoundToInt(200 * 0.25) = 50 HP.
			primaryTarget.RecoverHealth(Mathf.RoundToInt(primaryTarget.BaseHP * (finalDamage/100.0f)));

		Debug.Log ("Healed for " + primaryTarget.BaseHP + " " + finalDamage + " " + finalDamage / 100.0f);
		
		GameObject	go	=	Resource.Manager.RequestObject("HpHeal", string.Empty, true);
		go.GetComponent<RecoverEffect>().soundClip=soundClip;
				go.GetComponent <RecoverEffect> ().PlayAnimationModule (MyGO, primaryTarget.gameObject, string.Empty, 0f);
		
		caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);
		
		yield return null;
		
	}
}
