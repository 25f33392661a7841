/*
 * Lifesteal buff on one target. A coroutine moves this skill to the caster and sends a curse
 * effect at the primary target. When the curse reports to LifestealEffectBuff, a Lifesteal
 * modifier is requested with the target's transform, set up with this skill's name, the caster and
 * the target, and moved under the combat effects panel. The curse is then freed and FinishAttack
 * sent.
 */
using UnityEngine;
using System.Collections;

public class LifestealBuff : SkillBase
{
	
	public LifestealBuff ()
	{
	}

	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log ("LifestealBuff");
		Audio.Manager.PlaySound(soundClip);
		StartCoroutine (DealDamage ());
	}
	
	public virtual IEnumerator DealDamage ()
	{	
		MyTrans.position = caster.transform.position;

		GameObject go = Resource.Manager.RequestObject ("CurseEffect", string.Empty, true);
		
		go.GetComponent <CurseEffect> ().PlayAnimationModule (MyGO, primaryTarget.gameObject, "LifestealEffectBuff", 0f);
		
		yield return null;
	}

	public void LifestealEffectBuff (GameObject go)
	{		
		GameObject modifier;
		
		modifier = Resource.Manager.RequestObject ("Lifesteal", primaryTarget.transform, string.Empty, true);
		
		// Initializer runs before the modifier is moved under the effects panel.
		modifier.GetComponent <SkillModifierBase> ().Initializer (skillname, caster, primaryTarget);
		modifier.transform.parent	=	Combat.Manager.effectsPanel;
		
		Resource.Manager.ReleaseObject (go);
		caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);	
	}
}
