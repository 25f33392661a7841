/*
 * Plays Apolaki's attack poses and then spawns the chosen skill's effect object, which deals the
 * damage. For solarCharge the attack pose is shown at once. Any other skill waits 0.1 s, shows
 * idle, waits 0.1 s, shows slash and waits 0.3 s, so the skill spawns after 0.5 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Apolaki : MonsterBase
{
	public override IEnumerator ExecuteAttack()
	{
		if(Combat.Manager.skill == "apolaki_solarCharge")
		{
			MySprite.spriteName = "apolaki_atk";
			MySprite.MakePixelPerfect();
		}
		else
		{
			yield return new WaitForSeconds(0.1f);

			MySprite.spriteName = "apolaki_idle";
			MySprite.MakePixelPerfect();

			yield return new WaitForSeconds(0.1f);

			MySprite.spriteName = "apolaki_slash";
			MySprite.MakePixelPerfect();
			
			yield return new WaitForSeconds(0.3f);
		}
		
		// The prefab is requested by the skill's own name, centred on the target point and rotated
		// like the caster.
		executedSkill = Resource.Manager.RequestObject(Combat.Manager.skill, 
					Combat.Manager.effectsPanel, string.Empty, true);
		executedSkill.transform.localPosition = Combat.Manager.centerPositionTarget;
		executedSkill.transform.localRotation = MyTrans.localRotation;
		
		SkillBase attackObj = executedSkill.GetComponent<SkillBase>();
		// Initializer gets the caster and targets before DealingDamage is called, so the skill has
		// them when it computes damage.
		attackObj.Initializer(this, Combat.Manager.primaryTarget, Combat.Manager.targets);
		attackObj.DealingDamage();
		
		yield return null;
	}

	public override void FinishAttack()
	{
		CombatSetup.Manager.SetLayerRecursively(MyGO.transform.parent.gameObject, parentLayer);
		MySprite.spriteName = IdleAnim;
		MySprite.MakePixelPerfect();
		
		if(attackModule != null) 
			attackModule.StopAnimationModule("BackToIdle");
	}
}
