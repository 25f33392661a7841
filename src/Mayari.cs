/*
 * Runs Mayari's attack. ExecuteAttackMove releases any old module and always plays "MoveToAttack"
 * toward the target. ExecuteAttack waits 0.3 s, shows "mayari_atk" for 0.2 s, and restores
 * IdleAnim. It then spawns the skill named by Combat.Manager.skill and makes it deal damage.
 */
using UnityEngine;
using System.Collections;

public class Mayari : MonsterBase {
	
	public override void ExecuteAttackMove(Transform trans)
	{
		MonsterOnCooldown();
		
		if (attackModule != null && Resource.Manager != null)
			Resource.Manager.ReleaseObject(attackModule.gameObject);
		attackModule = null;

		attackModule = Resource.Manager.RequestObject("MoveToAttack", MyTrans, string.Empty, true).GetComponent<AnimationModule>();
		attackModule.PlayAnimationModule(MyGO, trans.gameObject, "ExecuteAttack", 0.2f);
	}

	public override IEnumerator ExecuteAttack()
	{
		// Play Attack Animation
		yield return new WaitForSeconds(0.3f);
		
		MySprite.spriteName = "mayari_atk";
		MySprite.MakePixelPerfect();
		
		yield return new WaitForSeconds(0.2f);

		// The idle sprite is back before the skill spawns, 0.5 s after ExecuteAttack begins.
		MySprite.spriteName = IdleAnim;
		MySprite.MakePixelPerfect();
		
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
}
