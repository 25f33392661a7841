/*
 * A Bakunawa variant that shows its poses by swapping textures on a UITexture instead of setting
 * sprite names. InitializeMonsterBase sets stats, the element icon, the bar orientation, the idle
 * texture and the skill list. AnimateAttackMove shows attackTexture for 0.1 s before it starts a
 * "MoveToAttack" module. ExecuteAttack spawns and fires the skill, and FinishAttack returns to
 * idleTexture. The three texture fields are used without a null check, so each must be assigned.
 */
using UnityEngine;
using System.Collections;

public class BakunawaBak : MonsterBase {
	public UITexture uiTexture;
	public Texture idleTexture;
	public Texture attackTexture;
	
	public void Awake()
	{
		base.Awake();
	}
	
	public override void InitializeMonsterBase()
	{
		// The GameObject's name is the lookup key for the stat sheet. Only enemies take base stats
		// from the sheet at BaseLVL; other affiliations keep whatever Base values they already
		// hold.
		monstername = MyGO.name;
		if(Affiliation == Affiliation.enemy)
		{
			monSheet = Monster.Manager.monSheet[Monster.Manager.MonsterInfo(monstername)];

			BaseHP = monSheet.HP(BaseLVL);
			BaseSP = monSheet.SP(BaseLVL);
			BaseSTR = monSheet.STR(BaseLVL);
			BaseAGI = monSheet.AGI(BaseLVL);
		}
		
		// Current stats always start equal to the base ones.
		LVL = BaseLVL;
		HP = BaseHP;
		SP = BaseSP;
		STR = BaseSTR;
		AGI = BaseAGI;
	
		if(elementalIcon != null)
		{
			// An empty sprite name from GetElementSpriteName hides the icon instead of setting it.
			if(EngkantoUtil.GetElementSpriteName(Element) == string.Empty)
				elementalIcon.enabled = false;
			else
				elementalIcon.spriteName = EngkantoUtil.GetElementSpriteName(Element);
		}

		// Enemies get the bar parent mirrored on x; for example, a scale of (1, 1, 1) becomes (-1,
		// 1, 1).
		if(hpspParent != null && Affiliation == Affiliation.enemy)
		{
			Vector3 size = hpspParent.localScale;
			hpspParent.localScale = new Vector3(-size.x, size.y, size.z);
		}

		uiTexture.mainTexture = idleTexture;
		uiTexture.MakePixelPerfect();
		
		statusAilment = new System.Collections.Generic.List<StatusEffectBase>();
		// monSheet is not loaded here for non-enemies, so their skill list comes from whatever
		// monSheet already holds.
		SkillList = monSheet.skillList;
		
		if(captureButton != null)
		{
			// DontRequireReceiver keeps SendMessage from failing if nothing on the button handles
			// SetMonsterBase. The button is hidden afterward.
			captureButton.SendMessage("SetMonsterBase", this, SendMessageOptions.DontRequireReceiver);
			captureButton.SetActive(false);
		}
	}

	public override IEnumerator AnimateAttackMove(Transform trans)
	{
		MonsterOnCooldown();

		// Animate, rawr!
		if (attackModule != null && Resource.Manager != null)
			Resource.Manager.ReleaseObject(attackModule.gameObject);
		attackModule = null;
		
		uiTexture.mainTexture = attackTexture;
		uiTexture.MakePixelPerfect();
		
		yield return new WaitForSeconds(0.1f);
		
		attackModule = Resource.Manager.RequestObject("MoveToAttack", MyTrans, string.Empty, true).GetComponent<AnimationModule>();

		// Attack!
		attackModule.PlayAnimationModule(MyGO, trans.gameObject, "ExecuteAttack", 0.2f);
	}
	
	
	public override IEnumerator ExecuteAttack()
	{
		// Play Attack Animation
		if(Combat.Manager.skill == "bakunawa_devour")
		{
			// Only "bakunawa_devour" returns to idleTexture before the skill spawns; other skills
			// keep attackTexture until FinishAttack.
			yield return new WaitForSeconds(0.1f);
			
			// texture
			uiTexture.mainTexture = idleTexture;
			uiTexture.MakePixelPerfect();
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
		uiTexture.mainTexture = idleTexture;
		uiTexture.MakePixelPerfect();

		if (attackModule != null)
			attackModule.StopAnimationModule("BackToIdle");
		
	}
	
}
