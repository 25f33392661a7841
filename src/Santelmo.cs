/*
 * Keeps Santelmo in a "MoveToFloat" idle loop, with a "MoveToResize" module for the optional
 * shadow, both held in idleModule. The loop is rebuilt after initialization, on every turn change,
 * and when another caster is selected. It is cleared when this caster is selected. ExecuteAttack
 * spawns the skill named by Combat.Manager.skill, either at once or after a short return to the
 * idle sprite. selectedCaster here never requests the can-be-selected marker.
 */
using UnityEngine;
using System.Collections;

public class Santelmo : MonsterBase {
	public GameObject shadow;
	
	public override void InitializeMonsterBase()
	{
		base.InitializeMonsterBase();
		PlayIdle();
	}
	
	public override IEnumerator ExecuteAttack()
	{
		// Play Attack Animation
		if(Combat.Manager.skill == "santelmo_solarCharge")
		{}
		else
		{
			yield return new WaitForSeconds(0.15f);
			MySprite.spriteName = IdleAnim;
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
	
	public override void changedTurn(int i)
	{
		base.changedTurn(i);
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
		GameObject anim = Resource.Manager.RequestObject("MoveToFloat", MyTrans, string.Empty, true);
		idleModule.Add(anim.GetComponent<AnimationModule>());
		idleModule[idleModule.Count-1].PlayAnimationModule(monsterSprite.gameObject, monsterSprite.gameObject, string.Empty, 1);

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
		if(go != MyGO)
		{
			// Unlike creation, this removal has no affiliation check, so an enemy's selected
			// effect is cleared too. No can-be-selected marker is requested on this path.
			if(selectedEngkanto != null)
			{
				selectedEngkanto.PlayerSelected(false, spriteDepth);
				selectedEngkanto = null;
			}

			PlayIdle();
		}
		else
		{
			// This caster was chosen: a non-enemy gets one selected effect, and the idle loop
			// stops for every affiliation.
			if(selectedEngkanto == null && Affiliation != Affiliation.enemy)
			{
				selectedEngkanto = Resource.Manager.RequestObject("SelectedEngkantoEffect", selectedEngkantoParent, string.Empty, true).GetComponent<SelectedEngkantoEffect>();
				selectedEngkanto.PlayerSelected(true, spriteDepth);
			}
			
			StopIdle();
		}
	}
}
