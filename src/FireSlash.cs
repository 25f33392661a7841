/*
 * Single-target fire attack on top of SingleBurn. After SP is charged, a slash sprite plays over
 * the primary target and, in the same call, a coroutine sends a pooled burn effect at it. The burn
 * reports to BurnEffectDamage, which applies the damage, frees the burn and sends FinishAttack.
 */
using UnityEngine;
using System.Collections;

public class FireSlash : SingleBurn
{
	public FireSlash ()
	{
	}

	/// <summary>
	/// Only forwards to the base setup.
	/// </summary>
	public override void Initializer (MonsterBase go, MonsterBase primary, System.Collections.Generic.List <MonsterBase> target)
	{
		base.Initializer (go, primary, target);
	}

	public override void DealingDamage ()
	{
		caster.SP	-=	Cost + Mathf.RoundToInt(Cost * caster.spCostBuffer);
		PlayEffectsAnimation();
	} 
	
	public virtual void PlayEffectsAnimation()
	{
		Debug.Log ("SingleBurn");
		// The target position is read once, and the sprite gets its x and y with a fixed z of -1.
		Vector3 oldPos = primaryTarget.transform.position;
		
		Audio.Manager.PlaySound(soundClip);
		GameObject go;
		go = Resource.Manager.RequestObject("SlashSprite",string.Empty, true);
		go.transform.localPosition = new Vector3 (oldPos.x, oldPos.y, -1f);
		go.transform.localRotation = Quaternion.identity;
		go.GetComponent<SlashSprite>().PlaySpriteAnim(MyGO, "DealSkillDamage");
		
		// The sprite and the burn start together, and the damage here comes only from the burn's
		// handler.
		StartCoroutine (DealDamage ());
	}
	
	public override IEnumerator DealDamage ()
	{	
		MyTrans.position = caster.transform.position;
		
		GameObject go;
		go = Resource.Manager.RequestObject ("BurnEffect", string.Empty, true);
		go. GetComponent <BurnEffect> ().PlayAnimationModule (MyGO, primaryTarget.gameObject, "BurnEffectDamage", 0f);
		yield return null;
	}
	
	public override void BurnEffectDamage (GameObject go)
	{		
		if (primaryTarget.TakeDamage (ComputeDamage (), caster.Element, caster, isCrit))
			CheckStatusAilment (primaryTarget);	
		
		Resource.Manager.ReleaseObject (go);
		
		caster.SendMessage ("FinishAttack", SendMessageOptions.DontRequireReceiver);	
	}

}
