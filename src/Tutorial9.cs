/*
 * Runs a short in-battle tutorial. On launch it rigs the shop purchase, weakens the enemy party
 * and blocks double clicks on every combatant, then each tap of NextInstruction shows the next
 * localized line. On the fourth tap the button is hidden and an animated hand slides into place
 * and then pulses, while the dialogue manager moves to the next trigger. The hand animation is
 * chained through NGUI tween callbacks named by string.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tutorial9 : Tutorial 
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
	public List<MonsterBase> players = new List<MonsterBase>();

	public override void LaunchDialogueUI()
	{
		SetUiTextureTransform(p_back_bg, 1f, defaultShader);
		SetUiTextureTransform(e_front_bg, -1f, defaultShader);

		// Rigging the item manager fixes the shop purchase to a capture scroll for this step.
		Item.Manager.isRigged = true;
		Item.Manager.RigPurchaseItem("item_captureScroll");

		Language.Manager.Localize("Tutorial2_0_p1", instruction, "Ampersand");

		enemies = CombatSetup.Manager.GetEnemyParty();
		// Each enemy's STR is overwritten with 10 and AGI with 0, replacing whatever values the
		// party setup gave them.
		for(int i = 0; i < enemies.Count; i++)
		{
			enemies[i].disableDoubleClick = true;
			enemies[i].STR = 10f;
			enemies[i].AGI = 0f;
		}
		
		players = CombatSetup.Manager.GetPlayerParty();
		for(int i = 0; i < players.Count; i++)
		{
			players[i].disableDoubleClick = true;
		}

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
		// Counts 0-3 each show one line, and count 3 also starts the hand. Later taps match no
		// case and only raise the counter.
		switch(instructionCtr)
		{
			case 0:
				Language.Manager.Localize("Tutorial2_0_p2", instruction, "Ampersand");
				break;
			case 1:
				Language.Manager.Localize("Tutorial2_0_p3", instruction, "Ampersand");
				break;
			case 2:
				Language.Manager.Localize("Tutorial2_0_p4", instruction, "Ampersand");
				break;
			case 3:
				Language.Manager.Localize("Tutorial2_0_p5", instruction, "Ampersand");
				PrepareTween();
				break;
		}

		instructionCtr++;
	}

	public void PrepareTween()
	{	
		SetUiTextureTransform(p_back_bg, 1f, transparentShader);
		SetUiTextureTransform(e_front_bg, -1f, transparentShader);
		// Unlike the other hand tutorials, the collider blocks are not enabled here.
		button.SetActive(false);
		TweenAnimatedHand();
		// Moving the trigger index one past this sequence hands control to the next dialogue step
		// while the hand plays.
		Dialogue.Manager.UpdateTriggerIndex(this.sequenceIndex + 1);
	}

	public void SetColliderBlocks(bool boo)
	{
		// All blocks are switched on or off together.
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
		// The callback is found by name on this object, so renaming ShrinkAnimatedHand breaks the
		// chain from slide to pulse.
		tPos.callWhenFinished =  "ShrinkAnimatedHand";

		animated_hand.SetActive(true);
	}

	public void ShrinkAnimatedHand()
	{
		tScale = UITweener.Begin<TweenScale>(animated_hand, 0.2f);
		// PingPong plays the scale from fromScale to toScale and back repeatedly. The empty
		// callback means no method follows it.
		tScale.style = UITweener.Style.PingPong;
		tScale.method = UITweener.Method.EaseIn;
		tScale.from = animated_hand_fromScale;
		tScale.to = animated_hand_toScale;
		tScale.eventReceiver = this.gameObject;
		tScale.callWhenFinished =  string.Empty;
	}


}
