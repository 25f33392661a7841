/*
 * Runs the closing dialogue of a combat tutorial that hands out a random starter monster and gold
 * once, tracked by the CombatStarter preference. NextInstruction steps a counter. In case 2, the
 * first time through, it captures the starter; once the key exists it saves region progress and
 * starts a curtain fade whose callback saves tutorial 0 and ends the game. SkipTutorial grants the
 * same rewards without the dialogue and then fades.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class Tutorial8 : Tutorial
{
	public GameObject curtain;
	public Color curtain_from;
	public Color curtain_to;

	public GameObject button;

	public UILabel instruction;
	public int instructionCtr = 0;

	public EnemyAIController enemyAI;
	public List<MonsterBase> enemies = new List<MonsterBase>();

	private int goldReward = 250;
	
	public override void LaunchDialogueUI ()
	{
		SetUiTextureTransform(p_back_bg, 1f, transparentShader);
		SetUiTextureTransform(e_front_bg, -1f, transparentShader);
		Language.Manager.Localize("Tutorial1_5_p1", instruction, "Ampersand");
		contents.SetActive(true);
	}
	
	public override void HideDialogueUI ()
	{
		contents.SetActive(false);
	}
	
	/******************************** SELF METHODS ********************************/
	public void NextInstruction()
	{
		switch(instructionCtr)
		{
			case 0:
				Language.Manager.Localize("Tutorial1_5_p2", instruction, "Ampersand");
				break;
			case 1:
				Language.Manager.Localize("Tutorial1_5_p3", instruction, "Ampersand");
				break;
			case 2:
				if(SecurePrefs.HasKey("CombatStarter"))
				{
					Mission.Manager.SaveRegionProgress();
					TweenFade();
					instructionCtr = 100;
				}
				else
				{
					// Range with int arguments excludes the upper bound, so rand is 0, 1 or 2 and
					// always indexes the three-name array.
					int rand = UnityEngine.Random.Range(0, 3);
					string[] starters = new string[] {"santelmo", "sirena", "kapre"};
					MonsterCollection.Manager.CaptureToCollection(starters[rand]);
					
					
					SecurePrefs.SetInt("CombatStarter", 1);
					
					// The starter name is wrapped in colour markup ahead of the localized line.
					instruction.text = "[FF00FF]" + starters[rand] + "[-] " + Language.Manager.Localize("Tutorial1_5_p4");
				}
                break;

			// Gold is added here, one call after the capture. Resetting the counter to 1 plus the
			// increment gives 2, so the next call returns to case 2, finds the key and fades.
			case 3:
				Game.Manager.PlayerGold += goldReward;
				instruction.text = "Received " + goldReward + " folkstones";
				instructionCtr = 1; // call again next instruction after backtracking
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
		SaveData.Manager.SaveTutorial(0);
		Combat.Manager.EndGame();
	}

	public void SkipTutorial()
	{
		Dialogue.Manager.TutorialSkipped();
		contents.SetActive(true);
		instruction.text = string.Empty;
		
		if(SecurePrefs.HasKey("CombatStarter"))
		{
			Mission.Manager.SaveRegionProgress();
			TweenFade();
			instructionCtr = 100;
        }else{
			int rand = UnityEngine.Random.Range(0, 3);
			string[] starters = new string[] {"santelmo", "sirena", "kapre"};
			MonsterCollection.Manager.CaptureToCollection(starters[rand]);
			
			Game.Manager.PlayerGold += goldReward;
			
			SecurePrefs.SetInt("CombatStarter", 1);
			
			SkipTutorial();
        }
		
	}	
}
