/*
 * Charges the caster's SP, plays the skill sound, and spawns an AbsorbShield object whose
 * SkillModifierBase is set up with this skill, the caster and the primary target. Half a second
 * later it ends the caster's attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AbsorbSpellShield : SkillBase {

	public override void DealingDamage() 
	{
		// The cost grows by the caster's buffer share, rounded to int. For example, cost 10 with
		// buffer 1 takes 20 SP.
		caster.SP -= Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		
		PlayEffectsAnimation();
	}
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log("AbsorbSpellShield");
		
		Audio.Manager.PlaySound(soundClip);
		
		GameObject go = Resource.Manager.RequestObject("AbsorbShield", primaryTarget.transform, string.Empty, true);
		
		// The sound clip is handed over before Initializer runs.
		go.GetComponent<SkillModifierBase>().soundClip = soundClip;
		go.GetComponent<SkillModifierBase>().Initializer(this.skillname, caster, primaryTarget);
		// The object is spawned under the target's transform and then moved to the effects panel,
		// so its scale is reset to 1 after the move.
		go.transform.parent = Combat.Manager.effectsPanel;
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		
		StartCoroutine(DealDamage());
	}
	
	public IEnumerator DealDamage()
	{
		yield return new WaitForSeconds(0.5f);
		
		caster.SendMessage("FinishAttack", SendMessageOptions.DontRequireReceiver);
	}
}
