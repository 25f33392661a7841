/*
 * Slash effect that parents itself to the combat effects panel and picks a scratch sprite for a
 * listed set of caster names, or a slash sprite otherwise. It reveals the sprite by filling it
 * from 0 to 1 in about 0.2 seconds. After another 0.2 seconds it sends the callback to the target
 * and releases its object, even when it has no sprite.
 */
using UnityEngine;
using System.Collections;

public class SlashSprite : SpriteAnimationModule
{
	public override IEnumerator PlaySpriteAnimationModule(GameObject targetObj, string callback)
	{
		transform.parent = Combat.Manager.effectsPanel;
		
		if(MySprite != null)
		{
			
			// The target must carry a SkillBase, whose caster name is compared with each listed
			// name.
			if (targetObj.GetComponent<SkillBase>().caster.name == "aswang" || targetObj.GetComponent<SkillBase>().caster.name == "amomongo" || targetObj.GetComponent<SkillBase>().caster.name == "sigbin" || targetObj.GetComponent<SkillBase>().caster.name == "manananggal" || targetObj.GetComponent<SkillBase>().caster.name == "balbal" || targetObj.GetComponent<SkillBase>().caster.name == "berberoka" || targetObj.GetComponent<SkillBase>().caster.name == "batibat" || targetObj.GetComponent<SkillBase>().caster.name == "mambabarang")
			{
				MySprite.spriteName = "scratch";
			}
			else
			{
				MySprite.spriteName = "tikbalang_slash";
			}
			
			MyTrans.localScale = Vector3.one;
			
			MySprite.fillAmount = 0;
			
			// Inverting reverses the fill direction of the reveal.
			MySprite.invert = true;
			
			while(MySprite.fillAmount < 1)
			{	
				MySprite.fillAmount += Time.deltaTime * 5;
				yield return null;
			}
			
			yield return new WaitForSeconds(0.2f);
		}
		
		// No receiver is required, so a missing callback method is ignored.
		targetObj.SendMessage(callback, SendMessageOptions.DontRequireReceiver);
		
		Resource.Manager.ReleaseObject(MyGO);
		
		yield return null;
	}

	public override IEnumerator StopSpriteAnimationModule(string callback)
	{
		yield return null;
	}
}
