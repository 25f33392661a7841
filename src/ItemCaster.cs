/*
 * Acts as the caster for item use. InitializeMonsterBase only fixes the affiliation to player and
 * loads the "ItemCaster" stat sheet, without setting stats. ExecuteAttackMove records the item
 * name and plays a "MoveToCast" module. ExecuteAttack then spawns the skill named by
 * Combat.Manager.skill and logs the item. FinishAttack passes the turn through
 * Combat.Manager.ChangeTurn one second later. selectedCaster and changedTurn are empty, and
 * acquireTargets gathers no targets.
 */
using UnityEngine;
using System.Collections;

public class ItemCaster : MonsterBase {
	/// <summary>
	/// Read only by the log line in ExecuteAttack.
	/// </summary>
	private string itemName;
	
	public override void InitializeMonsterBase()
	{
		Affiliation = Affiliation.player;
		monSheet = Monster.Manager.monSheet[Monster.Manager.MonsterInfo("ItemCaster")];
	}
	
	/// <summary>
	/// Executes the attack move.
	/// </summary>
	/// <param name="iName">Name of the used item</param>
	public void ExecuteAttackMove(string iName)
	{
		// This is an overload, not an override: it takes an item name instead of a target
		// Transform, and it hands MyGO to the module for both objects.
		itemName = iName;
		MonsterOnCooldown();
		
		if (attackModule != null && Resource.Manager != null)
			Resource.Manager.ReleaseObject(attackModule.gameObject);
		attackModule = null;
		
		attackModule = Resource.Manager.RequestObject("MoveToCast", MyTrans, string.Empty, true).GetComponent<AnimationModule>();
		attackModule.PlayAnimationModule(MyGO, MyGO, "ExecuteAttack", 0.2f);
	}

	public override IEnumerator ExecuteAttack()
	{
		// Play Attack Animation
		yield return new WaitForSeconds(0.2f);
		
		// Spawn Attack
		executedSkill = Resource.Manager.RequestObject(Combat.Manager.skill, Combat.Manager.effectsPanel, string.Empty, true);
		executedSkill.transform.localPosition = Combat.Manager.centerPositionTarget;
		executedSkill.transform.localRotation = MyTrans.localRotation;

		// Initialize, start attack, and finish attack
		SkillBase attackObj = executedSkill.GetComponent<SkillBase>();
		attackObj.Initializer(this, Combat.Manager.primaryTarget, Combat.Manager.targets);
		attackObj.DealingDamage();

        Debug.Log("ItemManager used " + itemName);

		// Holds the coroutine 0.2 s after the skill fires, just as it waited 0.2 s before
		// spawning.
		yield return new WaitForSeconds(0.2f);
	}
	public override void selectedCaster(GameObject go)
	{
		
	}
	
	
	// Acquire the possible party members as targets
	public override void acquireTargets(TargetType t, SkillType s)
	{
		// Only turns clicking off; no targets are collected.
		isClickable = false;
	}
	
	
	public override void FinishAttack()
	{
		// The turn passes 1 s after FinishAttack, not at once.
		StartCoroutine(AfterItemUse());
	}
	
	public IEnumerator AfterItemUse()
	{
		yield return new WaitForSeconds(1f);

		Combat.Manager.ChangeTurn();
	}
	
	public override void changedTurn(int i)
	{
	}

}
