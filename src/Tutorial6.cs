/*
 * Shows two localized lines in turn over transparent backgrounds; the second NextInstruction call
 * hides the dialogue, resets the backgrounds and advances the dialogue trigger index.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tutorial6 : Tutorial 
{
	public GameObject button;

	public UILabel instruction;
	private int instructionCtr = 0;

	public EnemyAIController enemyAI;
	public List<MonsterBase> enemies = new List<MonsterBase>();

	
	public override void LaunchDialogueUI()
	{
			SetUiTextureTransform (p_back_bg, 1, transparentShader);
			SetUiTextureTransform (e_front_bg, -1, transparentShader);
			Language.Manager.Localize ("Tutorial1_3_p1", instruction, "Ampersand");
			contents.SetActive (true);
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
				Language.Manager.Localize("Tutorial1_3_p2", instruction, "Ampersand");
				break;
			// This case is reached only on the second call; later calls match no case and just
			// increment the counter.
			case 1:
				contents.SetActive(false);
				button.SetActive(false);
				ResetBackgrounds();

				Dialogue.Manager.UpdateTriggerIndex(this.sequenceIndex + 1);
				Dialogue.Manager.ActivityFinished();
				break;
		}

		instructionCtr++;
	}

}
