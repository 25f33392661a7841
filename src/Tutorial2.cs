/*
 * Shows a four-line localized introduction and, on the last line, switches into a pointing-hand
 * prompt. NextInstruction steps a counter through cases 0 to 3. Case 3 calls PrepareTween, which
 * makes both backgrounds transparent, enables the blocking colliders, hides the button, starts the
 * hand animation and moves the dialogue trigger index past this step. Calls after case 3 match no
 * case and only increment the counter.
 */
using UnityEngine;

public class Tutorial2 : Tutorial 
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

		Language.Manager.Localize("Tutorial1_1_p1", instruction, "Ampersand");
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
		switch(instructionCtr)
		{
			case 0:
				Language.Manager.Localize("Tutorial1_1_p2", instruction, "Ampersand");
				break;
			case 1:
				Language.Manager.Localize("Tutorial1_1_p3", instruction, "Ampersand");
				break;
			case 2:
				Language.Manager.Localize("Tutorial1_1_p4", instruction, "Ampersand");
				break;
			case 3:
				Language.Manager.Localize("Tutorial1_1_p5", instruction, "Ampersand");
				PrepareTween();
				break;
		}

		instructionCtr++;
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
		// Turns every block in collider_blocks on or off together.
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
		// The tweener calls ShrinkAnimatedHand by name on this object once the half-second slide
		// ends, which chains the two animations.
		tPos.callWhenFinished =  "ShrinkAnimatedHand";

		animated_hand.SetActive(true);
	}

	public void ShrinkAnimatedHand()
	{
		tScale = UITweener.Begin<TweenScale>(animated_hand, 0.2f);
		// PingPong makes the 0.2-second scale tween run back and forth between the two scales
		// instead of stopping at the end.
		tScale.style = UITweener.Style.PingPong;
		tScale.method = UITweener.Method.EaseIn;
		tScale.from = animated_hand_fromScale;
		tScale.to = animated_hand_toScale;
		tScale.eventReceiver = this.gameObject;
		tScale.callWhenFinished =  string.Empty;
	}



}
