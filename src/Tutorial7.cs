/*
 * Weakens every enemy in the party to STR 10 and AGI 0, shows a localized line and reports the
 * activity finished right away. A later NextInstruction shows a second line and starts the
 * pointing-hand prompt. That prompt uses transparent backgrounds, turns the blocking colliders on,
 * hides the button, slides a hand and then pulses its scale, and moves the dialogue trigger index
 * past this step.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tutorial7 : Tutorial 
{
	public GameObject button;
	public GameObject[] collider_blocks;
	public UILabel instruction;

	private int instructionCtr = 0;
	public GameObject animated_hand;
	public Vector3 animated_hand_from;
	public Vector3 animated_hand_to;
	public Vector3 animated_hand_fromScale;
	public Vector3 animated_hand_toScale;
	private TweenScale tScale;

	public List<MonsterBase> enemies = new List<MonsterBase>();

	public override void LaunchDialogueUI()
	{
		SetUiTextureTransform(p_back_bg, 1f, transparentShader);
		SetUiTextureTransform(e_front_bg, -1f, transparentShader);

		enemies = CombatSetup.Manager.GetEnemyParty();
		for(int i = 0; i < enemies.Count; i++)
		{
			// Applied to each enemy the combat setup returns, with no name filter.
			enemies[i].STR = 10f;
			enemies[i].AGI = 0f;
		}

		Language.Manager.Localize("Tutorial1_4_p1", instruction, "Ampersand");
		contents.SetActive(true);

		Dialogue.Manager.ActivityFinished();
	}	

	public override void HideDialogueUI()
	{
		contents.SetActive(false);
	}

	/******************************** SELF METHODS ********************************/
	public void NextInstruction()
	{
		Language.Manager.Localize("Tutorial1_4_p2", instruction, "Ampersand");
		// NextInstruction has no counter, so each call shows the same line again and restarts both
		// the hand animation and the trigger update.
		PrepareTween();
	}

	public void PrepareTween()
	{	
		SetUiTextureTransform(p_back_bg, 1f, transparentShader);
		SetUiTextureTransform(e_front_bg, -1f, transparentShader);
		SetColliderBlocks(true);
		button.SetActive(false);
		TweenAnimatedHand();
		Dialogue.Manager.UpdateTriggerIndex(this.sequenceIndex + 1);
	}

	public void SetColliderBlocks(bool boo)
	{
		for(int i = 0; i < collider_blocks.Length; i++)
			collider_blocks[i].SetActive(boo);
	}

	public void TweenAnimatedHand()
	{
		animated_hand.SetActive(false);
		TweenPosition tPos = UITweener.Begin<TweenPosition>(animated_hand, 0.5f);
		tPos.from = animated_hand_from;
		tPos.to = animated_hand_to;
		tPos.eventReceiver = this.gameObject;
		// ShrinkAnimatedHand is reached only through this by-name callback.
		tPos.callWhenFinished =  "ShrinkAnimatedHand";

		animated_hand.SetActive(true);
	}

	public void ShrinkAnimatedHand()
	{
		tScale = UITweener.Begin<TweenScale>(animated_hand, 0.2f);
		tScale.style = UITweener.Style.PingPong;
		tScale.method = UITweener.Method.EaseIn;
		tScale.from = animated_hand_fromScale;
		tScale.to = animated_hand_toScale;
		tScale.eventReceiver = this.gameObject;
		tScale.callWhenFinished =  string.Empty;
	}


}
