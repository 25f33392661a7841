/*
 * Drives Aswang's attack. First a move module runs, then it calls ExecuteAttack back. That method
 * plays skill-specific poses and spawns the skill object that deals damage. FinishAttack restores
 * the layer and pose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Aswang : MonsterBase
{
	/// <summary>
	/// Starts the cooldown and releases any previous attack module before requesting a new one.
	/// Without that step each attack would leave an orphan module behind.
	/// </summary>
	public override void ExecuteAttackMove(Transform trans)
	{
		MonsterOnCooldown();
		
		if(attackModule != null && Resource.Manager != null) 
			Resource.Manager.ReleaseObject(attackModule.gameObject);

		attackModule = null;
		
		// vampiricTouch uses the cast movement and all other skills use the attack movement.
		// Either one calls ExecuteAttack on this object after 0.2.
		if(Combat.Manager.skill == "aswang_vampiricTouch")
		{
			attackModule = Resource.Manager.RequestObject("MoveToCast", MyTrans,string.Empty, true).GetComponent<AnimationModule>();
			attackModule.PlayAnimationModule(MyGO, trans.gameObject, "ExecuteAttack", 0.2f);
		}
		else
		{
			attackModule = Resource.Manager.RequestObject("MoveToAttack", MyTrans,string.Empty, true).GetComponent<AnimationModule>();
			attackModule.PlayAnimationModule(MyGO, trans.gameObject, "ExecuteAttack", 0.2f);
		}
	}
	
	public override IEnumerator ExecuteAttack()
	{
		// Timings before the skill spawns: vampiricTouch has no delay and holds rage.
		// tendrilsOfCorruption takes 0.3 + 0.3 = 0.6 s and stays on the attack pose. Any other
		// skill takes 0.3 + 0.2 = 0.5 s and returns to idle.
		if(Combat.Manager.skill == "aswang_vampiricTouch")
		{
			MySprite.spriteName = "aswang_rage";
			MySprite.MakePixelPerfect();
		}
		else if(Combat.Manager.skill == "aswang_tendrilsOfCorruption")
		{
			yield return new WaitForSeconds(0.3f);
			
			MySprite.spriteName = "aswang_atk";
			MySprite.MakePixelPerfect();
			
			yield return new WaitForSeconds(0.3f);
		}
		else
		{
			yield return new WaitForSeconds(0.3f);
			
			MySprite.spriteName = "aswang_atk";
			MySprite.MakePixelPerfect();
			
			yield return new WaitForSeconds(0.2f);
			
			MySprite.spriteName = IdleAnim;
			MySprite.MakePixelPerfect();
		}

		// The skill prefab is looked up by skill name, placed at the target centre and given the
		// caster's rotation.
		executedSkill = Resource.Manager.RequestObject(Combat.Manager.skill, Combat.Manager.effectsPanel, string.Empty, true);
		executedSkill.transform.localPosition = Combat.Manager.centerPositionTarget;
		executedSkill.transform.localRotation = MyTrans.localRotation;
		
		SkillBase attackObj = executedSkill.GetComponent<SkillBase>();
		// The caster and targets must be set before DealingDamage runs.
		attackObj.Initializer(this, Combat.Manager.primaryTarget, Combat.Manager.targets);
		attackObj.DealingDamage();
		
		yield return null;
	}

	public override void FinishAttack()
	{
		CombatSetup.Manager.SetLayerRecursively(MyGO.transform.parent.gameObject, parentLayer);
		
		// After vampiricTouch the monster rests on a separate idle sprite instead of its usual
		// IdleAnim.
		if(Combat.Manager.skill == "aswang_vampiricTouch")
		{
			MySprite.spriteName = "aswang_idle2";
		}
		else
		{
			MySprite.spriteName = IdleAnim;
		}
		MySprite.MakePixelPerfect();
		
		// Stopping the module with BackToIdle hands control back to the move module's return step.
		if(attackModule != null) 
			attackModule.StopAnimationModule("BackToIdle");
	}
}
