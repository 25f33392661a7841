/*
 * Shows one localized line over transparent backgrounds. NextInstruction then hides the dialogue
 * and rigs the coming fight before it advances the dialogue trigger index and reports the activity
 * finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tutorial5 : Tutorial 
{
	public GameObject button;

	public UILabel instruction;
	private int instructionCtr = 0;

	public EnemyAIController enemyAI;
	public List<MonsterBase> enemies = new List<MonsterBase>();
	public List<MonsterBase> players = new List<MonsterBase>();

	
	public override void LaunchDialogueUI()
	{
		SetUiTextureTransform(p_back_bg, 1f, transparentShader);
		SetUiTextureTransform(e_front_bg, -1f, transparentShader);
		Language.Manager.Localize("Tutorial1_2_p1", instruction, "Ampersand");
		contents.SetActive(true);
	}	

	public override void HideDialogueUI()
	{
		contents.SetActive(false);
	}

	/******************************** SELF METHODS ********************************/
	public void NextInstruction()
	{
		contents.SetActive(false);
		ResetBackgrounds();
		button.SetActive(false);

		enemies = CombatSetup.Manager.GetEnemyParty();
		for(int i = 0; i < enemies.Count; i++)
		{
			// Every enemy named exactly aswang gets STR 400 and is handed to the AI as its rigged
			// attacker; every player monster named anitun is handed over as the rigged defender.
			if(enemies[i].monstername == "aswang")
			{
				enemies[i].STR = 400f;
				enemyAI.RigEnemyAttacker(enemies[i]);
			}
		}

		players = CombatSetup.Manager.GetPlayerParty();
		for(int i = 0; i < players.Count; i++)
		{
			if(players[i].monstername == "anitun")
			{
				enemyAI.RigDefender(players[i]);
			}
		}

		Dialogue.Manager.UpdateTriggerIndex(this.sequenceIndex + 1);
		Dialogue.Manager.ActivityFinished();
	}

}
