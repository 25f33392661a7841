/*
 * Sets up a tutorial step around the slot machine. It resets the backgrounds, marks the slot
 * machine as rigged, enables the blocking colliders, hides the button and shows the contents. It
 * then moves the dialogue trigger index past this step and reports the activity finished.
 * PrepareTween and the hand methods slide a hand and then pulse its scale, but LaunchDialogueUI
 * does not call them.
 */
using UnityEngine;

public class Tutorial11 : Tutorial 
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
	public SlotMachineMinigame slot_machine;
	

	public override void LaunchDialogueUI()
	{
		ResetBackgrounds();
		slot_machine.isRigged = true;
		SetColliderBlocks(true);
		
		button.SetActive(false);

		contents.SetActive(true);

		Dialogue.Manager.UpdateTriggerIndex(this.sequenceIndex + 1);
		Dialogue.Manager.ActivityFinished();
	}	

	public override void HideDialogueUI()
	{
		contents.SetActive(false);
	}

	/******************************** SELF METHODS ********************************/
	public void NextInstruction()
	{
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
		// The tweener calls ShrinkAnimatedHand by name on this object when the half-second slide
		// ends, so the method name must stay in step with this string.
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
		// An empty callback name leaves the pulsing scale tween with no finish handler.
		tScale.callWhenFinished =  string.Empty;
	}


}
