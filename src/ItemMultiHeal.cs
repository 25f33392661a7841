/*
 * Applies the same percent heal as the single item heal to every target in one pass, each with its
 * own heal effect, followed by a single FinishAttack.
 */
using UnityEngine;
using System.Collections;

public class ItemMultiHeal : SkillBase
{
	public ItemMultiHeal ()
	{
	}

	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log ("MultiHeal");
		StartCoroutine (DealDamage ());
	}
	
	public virtual IEnumerator DealDamage ()
	{		
		for (int x = 0; x < targets.Count; x ++) {
	
			// Read anew per target, and each heal scales by that target's BaseHP: a value of 25
			// gives 30 HP to BaseHP 120 and 20 HP to BaseHP 80.
			float finalDamage = ComputedFinalDamage;

			targets[x].RecoverHealth(Mathf.RoundToInt(targets[x].BaseHP * (finalDamage/100.0f)));

			
			GameObject	go	=	Resource.Manager.RequestObject("HpHeal", string.Empty, true);
			go.GetComponent<RecoverEffect>().soundClip=soundClip;
					go.GetComponent <RecoverEffect> ().PlayAnimationModule (MyGO, targets[x].gameObject, string.Empty, 0f);
		
		}
		// Sent even when targets is empty.
		caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);
		
		yield return null;
		
	}
}
