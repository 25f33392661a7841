/*
 * Sets up one tutorial step. It restores the default background shaders and shows a localized
 * instruction. It then switches the backgrounds to a transparent shader, turns on the blocking
 * colliders, hides the button and starts a pointing-hand animation. The hand slides between two
 * positions and then, through a tween callback, pulses its scale. The dialogue trigger index is
 * moved one past this step's sequence index before the manager is told the activity is finished.
 */
using UnityEngine;

public class Tutorial10 : Tutorial 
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

	public override void LaunchDialogueUI()
	{
		SetUiTextureTransform(p_back_bg, 1f, defaultShader);
		SetUiTextureTransform(e_front_bg, -1f, defaultShader);

		Language.Manager.Localize("Tutorial2_0_p6", instruction, "Ampersand");
		contents.SetActive(true);

		// PrepareTween replaces the default shaders set just above with the transparent one, so it
		// has to run after those two calls.
		PrepareTween();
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
		// The tweener calls ShrinkAnimatedHand by this exact name on this object, so renaming that
		// method breaks the slide-then-pulse chain.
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
