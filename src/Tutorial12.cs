/*
 * Drives a paged tutorial dialogue in which each NextInstruction call shows the next localized
 * line, chosen by a counter. At step 6, the first time through, the player receives the starter
 * monster and gold, tracked by the CapturedStarter preference. Once that preference exists, step 6
 * saves region progress and starts a curtain fade whose callback saves tutorial 1 and ends the
 * game. SkipTutorial reaches the same end without the dialogue.
 */
using UnityEngine;

public class Tutorial12 : Tutorial
{
	public GameObject curtain;
	public Color curtain_from;
	public Color curtain_to;
	
	public GameObject button;
	public GameObject[] collider_blocks;
	public UILabel instruction;
	private int instructionCtr = 0;

	public SlotMachineMinigame slot_machine;

	/// <summary>
	/// Granted once with the starter in case 6, or directly in SkipTutorial.
	/// </summary>
	private int goldReward = 150;
	
	public override void LaunchDialogueUI()
	{
		Language.Manager.Localize("Tutorial2_1_p1", instruction, "Ampersand");
		contents.SetActive(true);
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
				Language.Manager.Localize("Tutorial2_1_p2", instruction, "Ampersand");
				break;
			
			case 1:
				Language.Manager.Localize("Tutorial2_1_p3", instruction, "Ampersand");
				break;
				
			case 2:
				Language.Manager.Localize("Tutorial2_1_p4", instruction, "Ampersand");
				break;
				
			case 3:
				Language.Manager.Localize("Tutorial2_1_p5", instruction, "Ampersand");
				break;
				
			case 4:
				Language.Manager.Localize("Tutorial2_1_p6", instruction, "Ampersand");
				break;
				
			case 5:
				Language.Manager.Localize("Tutorial2_1_p7", instruction, "Ampersand");
				break;

			// On the first pass this grants the reward and sets the key, and the counter goes from
			// 6 to 7, so case 7 shows the gold text. Case 7 resets the counter to 5, the increment
			// makes it 6, and the next call re-enters here with the key present and fades out.
			case 6:
				if(SecurePrefs.HasKey("CapturedStarter"))
				{
					Mission.Manager.SaveRegionProgress();
					TweenFade();
					// A value of 100 becomes 101 after the increment and matches no case, so later
					// calls do nothing.
					instructionCtr = 100;
				}
				else
				{
					MonsterCollection.Manager.CaptureToCollection("tikbalang");
					Game.Manager.PlayerGold += goldReward;
					SecurePrefs.SetInt("CapturedStarter", 1);
					Language.Manager.Localize("Tutorial2_1_p8", instruction, "Ampersand");
				}
                break;

			case 7:
				instruction.text = "Received " + goldReward + " folkstones";
				instructionCtr = 5; // call again next instruction after backtracking
				break;

		}
		
		instructionCtr++;
		
	}
	
	public void TweenFade()
	{
		curtain.SetActive(false);
		TweenColor tColor = UITweener.Begin<TweenColor>(curtain, 1f);
		tColor.from = curtain_from;
		tColor.to = curtain_to;
		tColor.eventReceiver = this.gameObject;
		tColor.callWhenFinished =  "TweenFadeCallback";
		
		curtain.SetActive(true);
	}
	
	public void TweenFadeCallback()
	{
		SaveData.Manager.SaveTutorial(1);
		Combat.Manager.EndGame();
	}
	public void SkipTutorial()
	{
		Dialogue.Manager.TutorialSkipped();
		contents.SetActive(true);
		instruction.text = string.Empty;
		
		if(SecurePrefs.HasKey("CapturedStarter"))
		{
			Mission.Manager.SaveRegionProgress();
			TweenFade();
			instructionCtr = 100;
		}else{
			MonsterCollection.Manager.CaptureToCollection("tikbalang");
			Game.Manager.PlayerGold += goldReward;
			
			SecurePrefs.SetInt("CapturedStarter", 1);
			
			// The recursive call finds the key now set and takes the fade branch, so it recurses
			// only once.
			SkipTutorial();
		}
		
	}	
}
