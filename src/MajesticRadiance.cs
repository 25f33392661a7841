/*
 * Agility buff for every target. For each one it requests an AgiModifier with the target's
 * transform, sets it up with the skill name, caster and target, moves it under the effects panel
 * and plays a heal effect. FinishAttack follows the loop without waiting for any effect.
 */
using UnityEngine;
using System.Collections;

public class MajesticRadiance : SkillBase
{
	
	public MajesticRadiance ()
	{
	}

	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log ("MajesticRadiance");
		StartCoroutine (DealDamage ());
	}
	
	public IEnumerator DealDamage ()
	{	
		for (int x = 0; x < targets.Count; x++) {
			GameObject go = Resource.Manager.RequestObject ("AgiModifier", targets [x].transform, string.Empty, true);
			
			go.GetComponent <SkillModifierBase> ().Initializer (skillname, caster, targets [x]);
			go.transform.parent = Combat.Manager.effectsPanel;
			// Assigning transform.parent keeps world scale, so local scale is set back to 1 under
			// the panel.
			go.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			// go is reused for the heal effect, and the modifier is no longer referenced here.
			go = Resource.Manager.RequestObject ("HpHeal", string.Empty, true);
			go.GetComponent<RecoverEffect>().soundClip=soundClip;
			go.GetComponent <RecoverEffect> ().PlayAnimationModule (MyGO, targets [x].gameObject, string.Empty, 0f);
		}
		caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);
		
		yield return null;		

	}
}
