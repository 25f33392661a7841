/// <summary>
/// Runs a tutorial panel. LaunchDialogueUI shows the first localized instruction and advances the
/// dialogue trigger. Each NextInstruction call then shows the next instruction. The third call
/// hides the button and starts a hand tween that moves the hand, then pulses its scale.
/// EnlargeAnimatedHand needs ShrinkAnimatedHand to have set tScale first.
/// </summary>
public class Tutorial1 : Tutorial {
	
	public UnityEngine.GameObject button;
	public UILabel instruction;
	/// <summary>
	/// Counts NextInstruction calls; from 3 onward no text changes.
	/// </summary>
	private int instructionCtr;
	
	public UnityEngine.GameObject animated_hand;
	public UnityEngine.Vector3 animated_hand_from;
	public UnityEngine.Vector3 animated_hand_to;
	
	public UnityEngine.Vector3 animated_hand_fromScale;
	public UnityEngine.Vector3 animated_hand_toScale;
	TweenScale tScale;
	
	public override void LaunchDialogueUI()
	{
		// Hidden while the backgrounds and first text are set, then shown again.
		contents.SetActive(false);
		SetUiTextureTransform(p_back_bg, 1f, defaultShader);
		SetUiTextureTransform(e_front_bg, -1f, defaultShader);
		
		Language.Manager.Localize("Tutorial1_0_p1", instruction, "Ampersand");
		
		contents.SetActive(true);
		
		Dialogue.Manager.UpdateTriggerIndex(sequenceIndex+1);
		
		Dialogue.Manager.ActivityFinished();
	}
	
	public override void HideDialogueUI()
	{
		contents.SetActive(false);
	}
	
	public void NextInstruction()
	{
		switch(instructionCtr)
		{
		case 0:
			Language.Manager.Localize("Tutorial1_0_p2", instruction, "Ampersand");
			break;
		case 1:
			Language.Manager.Localize("Tutorial1_0_p3", instruction, "Ampersand");
			break;
		case 2:
			Language.Manager.Localize("Tutorial1_0_p4", instruction, "Ampersand");
			TweenAnimatedHand();
			button.SetActive(false);
			break;
		}
		
		instructionCtr++;
	}
	
	public void TweenAnimatedHand()
	{
		animated_hand.SetActive(false);
		TweenPosition tPos = UITweener.Begin<TweenPosition>(animated_hand, 0.5f);
		
		tPos.from = animated_hand_from;
		tPos.to = animated_hand_to;
		
		tPos.eventReceiver = this.gameObject;
		// When the move ends, the tweener calls ShrinkAnimatedHand by name on this object.
		tPos.callWhenFinished = "ShrinkAnimatedHand";
		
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
		// No callback, so the PingPong pulse repeats until EnlargeAnimatedHand sets one.
		tScale.callWhenFinished = string.Empty;
	}
	
	public void EnlargeAnimatedHand()
	{
		// The scale plays backward once, then TweenAnimatedHand restarts the move and loops the
		// sequence.
		tScale.callWhenFinished = "TweenAnimatedHand";
		tScale.style = UITweener.Style.Once;
		tScale.Play(false);
	}
}
