/*
 * Drives Minokawa's attack poses and its floating idle. AnimateAttackMove picks a pose and a
 * movement module from Combat.Manager.skill, holds the pose for 0.2 s, and then plays the module
 * toward the target. ExecuteAttack waits one resume and spawns the skill. PlayIdle runs an
 * "AnimatedFloater" module with the two Minokawa idle sprites, plus a "MoveToResize" module for
 * the shadow, all kept in idleModule. The loop is rebuilt after initialization, after turn changes
 * while the creature is alive, and when another caster is selected. StopIdle clears it when this
 * caster is selected.
 */
using UnityEngine;
using System.Collections;

public class Minokawa : MonsterBase {
	public GameObject shadow;
	
	public override void InitializeMonsterBase()
	{
		base.InitializeMonsterBase();
		PlayIdle();
	}

	public override IEnumerator AnimateAttackMove(Transform trans)
	{
		MonsterOnCooldown();

		if (attackModule != null && Resource.Manager != null)
			Resource.Manager.ReleaseObject(attackModule.gameObject);
		attackModule = null;
		
		// Animate, rawr!
		if(Combat.Manager.skill == "minokawa_steelShield")
		{
			MySprite.spriteName = "minokawa_attack3";
			MySprite.MakePixelPerfect();

			yield return new WaitForSeconds(0.2f);

			attackModule = Resource.Manager.RequestObject("MoveToCast", MyTrans, string.Empty, true).GetComponent<AnimationModule>();
			attackModule.PlayAnimationModule(MyGO, trans.gameObject, "ExecuteAttack", 0.2f);
		}
		else
		{
			MySprite.spriteName = "minokawa_attack2";
			MySprite.MakePixelPerfect();

			yield return new WaitForSeconds(0.2f);
			
			attackModule = Resource.Manager.RequestObject("MoveToAttack", MyTrans, string.Empty, true).GetComponent<AnimationModule>();
	
			// Attack!
			attackModule.PlayAnimationModule(MyGO, trans.gameObject, "ExecuteAttack", 0.2f);
		}
		
	}
	
	public override IEnumerator ExecuteAttack()
	{
		// A zero-second wait still suspends the coroutine, so the skill spawns on a later frame
		// rather than during the call that started it.
		yield return new WaitForSeconds(0f);

		// Spawn Attack
		executedSkill = Resource.Manager.RequestObject(Combat.Manager.skill, Combat.Manager.effectsPanel, string.Empty, true);
		executedSkill.transform.localPosition = Combat.Manager.centerPositionTarget;
		executedSkill.transform.localRotation = MyTrans.localRotation;

		// Initialize, start attack, and finish attack
		SkillBase attackObj = executedSkill.GetComponent<SkillBase>();
		attackObj.Initializer(this, Combat.Manager.primaryTarget, Combat.Manager.targets);
		attackObj.DealingDamage();
	}
	
	/// <summary>
	/// Each turn change rebuilds the idle float, unless the turn change took the creature out (a
	/// called hero leaves then).
	/// </summary>
	public override void changedTurn(int i)
	{
		base.changedTurn(i);
		// A dead creature gets no new idle modules; base.changedTurn runs first in every case.
		if(!isDead)
			PlayIdle();
	}

	public void PlayIdle()
	{
		// clear anim
		for(int iter=idleModule.Count-1; iter>=0; iter--)
		{
			idleModule[iter].StopAnimationModule(string.Empty);
			if (Resource.Manager != null)
				Resource.Manager.ReleaseObject(idleModule[iter].gameObject);
			idleModule.Remove(idleModule[iter]);
		}
		
		// play anim
		GameObject anim = Resource.Manager.RequestObject("AnimatedFloater", MyTrans, string.Empty, true);
		idleModule.Add(anim.GetComponent<AnimationModule>());
		idleModule[idleModule.Count-1].SetSprites("minokawa_idle1", "minokawa_idle2");
		idleModule[idleModule.Count-1].PlayAnimationModule(monsterSprite.gameObject, monsterSprite.gameObject, string.Empty, 1);

		// The shadow is optional. When present, its module joins idleModule and is cleared along
		// with the floater.
		if(shadow != null)
		{
			anim = Resource.Manager.RequestObject("MoveToResize", MyTrans, string.Empty, true);
			idleModule.Add(anim.GetComponent<AnimationModule>());
			idleModule[idleModule.Count-1].PlayAnimationModule(shadow, shadow, string.Empty, 1);
		}
		
	}
	
	public void StopIdle()
	{
		// clear anim
		for(int iter=idleModule.Count-1; iter>=0; iter--)
		{
			idleModule[iter].StopAnimationModule(string.Empty);
			if (Resource.Manager != null)
				Resource.Manager.ReleaseObject(idleModule[iter].gameObject);
			idleModule.Remove(idleModule[iter]);
		}
	}

	public override void selectedCaster(GameObject go)
	{
		// A different caster was chosen: drop this creature's selected effect and restart its idle
		// loop.
		if(go != MyGO)
		{
			if(selectedEngkanto != null && Affiliation != Affiliation.enemy)
			{
				selectedEngkanto.PlayerSelected(false, spriteDepth);
				selectedEngkanto = null;
			}
			
			// The can-be-selected marker needs all of these: no attack yet, its own side's turn,
			// no marker already shown, and a non-enemy creature.
			if(!hasAttacked && Combat.Manager.currentTurn == Affiliation && canBeSelect == null && Affiliation != Affiliation.enemy)
			{
				canBeSelect = Resource.Manager.RequestObject("CanBeSelectedEffect", selectedEngkantoParent, string.Empty, true).GetComponent<CanBeSelectedEffect>();
				canBeSelect.Play(true, this.gameObject);
			}
			
			PlayIdle();
		}
		else
		{
			// This creature was chosen: it gets one selected effect, and its idle animation stops.
			if(selectedEngkanto == null && Affiliation != Affiliation.enemy)
			{
				selectedEngkanto = Resource.Manager.RequestObject("SelectedEngkantoEffect", selectedEngkantoParent, string.Empty, true).GetComponent<SelectedEngkantoEffect>();
				selectedEngkanto.PlayerSelected(true, spriteDepth);
			}
			
			StopIdle();
		}
	}
}
