/*
 * Drives Bakunawa's attack in three stages that share the attackModule and executedSkill fields.
 * ExecuteAttackMove plays a movement module toward the target, ExecuteAttack changes the sprite
 * and spawns the skill object named by Combat.Manager.skill, and FinishAttack restores the layer,
 * the idle sprite and the module. The name "ExecuteAttack" handed to the module matches the
 * coroutine here. Combat.Manager.skill is read in both of the first two stages, so it must not
 * change between them.
 */
using UnityEngine;
using System.Collections;

public class Bakunawa : MonsterBase {

	/// <summary>
	/// Executes the attack move.
	/// </summary>
	/// <param name="trans">Transform of Enemy</param>
	public override void ExecuteAttackMove(Transform trans)
	{
		MonsterOnCooldown();
		
		// Any module left from an earlier attack is released and cleared first, so only one
		// attackModule is held at a time.
		if (attackModule != null && Resource.Manager != null)
			Resource.Manager.ReleaseObject(attackModule.gameObject);
		attackModule = null;

		// Only "bakunawa_growl" uses "MoveToCast"; every other skill uses "MoveToAttack".
		if(Combat.Manager.skill == "bakunawa_growl")
		{
			attackModule = Resource.Manager.RequestObject("MoveToCast", MyTrans, string.Empty, true).GetComponent<AnimationModule>();
			attackModule.PlayAnimationModule(MyGO, trans.gameObject, "ExecuteAttack", 0.2f);
		}
		else
		{
			attackModule = Resource.Manager.RequestObject("MoveToAttack", MyTrans, string.Empty, true).GetComponent<AnimationModule>();
			attackModule.PlayAnimationModule(MyGO, trans.gameObject, "ExecuteAttack", 0.2f);
		}
	}
	
	public override IEnumerator ExecuteAttack()
	{
		// Play Attack Animation
		if(Combat.Manager.skill == "bakunawa_devour")
		{
			// For "bakunawa_devour" the sprite is open for 0.1 s and then closed, and the skill
			// spawns 0.3 s after that, 0.5 s in all. Any other skill spawns at once with the open
			// sprite.
			yield return new WaitForSeconds(0.1f);
			
			MySprite.spriteName = "bakunawa_atk";
			MySprite.MakePixelPerfect();

			yield return new WaitForSeconds(0.1f);
			
			MySprite.spriteName = "bakunawa_closed";
			MySprite.MakePixelPerfect();

			yield return new WaitForSeconds(0.3f);
		}
		else
		{
			MySprite.spriteName = "bakunawa_atk";
			MySprite.MakePixelPerfect();
		}

		// Spawn Attack
		executedSkill = Resource.Manager.RequestObject(Combat.Manager.skill, Combat.Manager.effectsPanel, string.Empty, true);
		executedSkill.transform.localPosition = Combat.Manager.centerPositionTarget;
		executedSkill.transform.localRotation = MyTrans.localRotation;

		// Initialize, start attack, and finish attack
		SkillBase attackObj = executedSkill.GetComponent<SkillBase>();
		attackObj.Initializer(this, Combat.Manager.primaryTarget, Combat.Manager.targets);
		attackObj.DealingDamage();

		yield return null;
	}

	public override void FinishAttack()
	{
		CombatSetup.Manager.SetLayerRecursively(MyGO.transform.parent.gameObject, parentLayer);
		
		MySprite.spriteName = IdleAnim;
		MySprite.MakePixelPerfect();

		if (attackModule != null)
			attackModule.StopAnimationModule("BackToIdle");
		
	}

}
