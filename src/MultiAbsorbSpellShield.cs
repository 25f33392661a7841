/*
 * Shield for every target. PlayEffectsAnimation plays the sound and, for each target, spawns an
 * AbsorbShield modifier, sets it up, gives it the clip and moves it under the effects panel. The
 * coroutine then sends FinishAttack after half a second.
 */
using UnityEngine;
using System.Collections;

public class MultiAbsorbSpellShield : SkillBase
{
	
	public MultiAbsorbSpellShield ()
	{
	}

	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log ("MultiAbsorbShield");
		Audio.Manager.PlaySound(soundClip);
		for (int x = 0; x < targets.Count; x++) {
			GameObject go = Resource.Manager.RequestObject ("AbsorbShield", targets [x].transform, string.Empty, true);
			go.GetComponent <SkillModifierBase> ().Initializer (skillname, caster, targets [x]);
			go.GetComponent <SkillModifierBase> ().soundClip=soundClip;
			go.transform.parent	=	Combat.Manager.effectsPanel;
		
			// Reset after reparenting, since setting transform.parent keeps world scale.
			go.transform.localScale = new Vector3 (1f, 1f, 1f);				
		}
		StartCoroutine (DealDamage ());
	}
	
	public IEnumerator DealDamage ()
	{	
		// Uses scaled time, so the delay stretches with Time.timeScale.
		yield return new WaitForSeconds(0.5f);
		caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);
	}
}
