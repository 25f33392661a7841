/*
 * Runs a long combat-UI tutorial as a paged dialogue, stepped by NextInstruction and a counter.
 * Steps 0 to 13 show localized lines. Step 1 switches the layout to describe the first party
 * monster and registers seven status-ailment entries. Step 14 restores the layout, rigs that
 * monster's skills and hides the battle menu. Step 17 grants three herb potions and gold once,
 * guarded by the UIstarter preference; on a repeat visit it saves region progress and fades a
 * curtain whose callback saves tutorial 2 and ends the game. SkipTutorial takes the same
 * reward-then-fade path without the dialogue.
 */
using System.Collections.Generic;

using UnityEngine;

public class Tutorial13 : Tutorial
{
	public GameObject curtain;
	public Color curtain_from;
	public Color curtain_to;

	public GameObject button;
	public UILabel instruction;
	private int instructionCtr = 0;

	public BattleStatsInfoController battleStatsInfo;
	public Transform skipButton;
	/// <summary>
	/// Granted once: either with the potions in case 17 or directly in SkipTutorial.
	/// </summary>
	private int goldReward = 100;

	/// <summary>
	/// Filled from the combat setup on launch; steps 1 and 14 read players[0], so the party must
	/// not be empty.
	/// </summary>
	public List<MonsterBase> players = new List<MonsterBase>();
	
	public override void LaunchDialogueUI()
	{
		SetUiTextureTransform(p_back_bg, 1f, defaultShader);
		SetUiTextureTransform(e_front_bg, -1f, defaultShader);
		players = CombatSetup.Manager.GetPlayerParty();

		Language.Manager.Localize("Tutorial3_0_p1", instruction, "Ampersand");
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
				
			case (0):
				Language.Manager.Localize("Tutorial3_0_p2", instruction, "Ampersand");
				break;
				
			case (1):
				// Moves the instruction label and skip button to the left-side positions and makes
				// both front backgrounds transparent while the monster info is shown; step 14 puts
				// the positions and shaders back.
				ResetBackgrounds();
				SetUiTextureTransform(p_front_bg, -1f, transparentShader);
				SetUiTextureTransform(e_front_bg, -1f, transparentShader);
				instruction.transform.localPosition = new Vector3(-275f, -4f, 0f);
				skipButton.localPosition = new Vector3(-87f, -203f, -5f);

				Combat.Manager.ShowMonsterInfo(players[0], true);

				// Each call adds one ailment entry, with its icon name, description and colour, to
				// the player's stats panel.
				battleStatsInfo.RequestStatusAilmentInfo(Affiliation.player, "stun_icon", "Incapable of action", new Color(0.54f, 0.53f, 0.79f));
				battleStatsInfo.RequestStatusAilmentInfo(Affiliation.player, "poison_icon", "This unit takes damage for every turn", Color.magenta) ;
				battleStatsInfo.RequestStatusAilmentInfo(Affiliation.player, "bleed_icon", "This unit is losing HP every turn", Color.red) ;
				battleStatsInfo.RequestStatusAilmentInfo(Affiliation.player, "burn_icon", "This unit is losing SP every turn", Color.yellow) ;
				battleStatsInfo.RequestStatusAilmentInfo(Affiliation.player, "taunt_icon", "Skill Cost Increased", Color.blue) ;
				battleStatsInfo.RequestStatusAilmentInfo(Affiliation.player, "curse_icon", "STR Reduced", new Color(0.5f, 0f, 0.5f, 1f)) ;
				battleStatsInfo.RequestStatusAilmentInfo(Affiliation.player, "slow_icon", "AGI reduced", Color.green) ;

				Language.Manager.Localize("Tutorial3_0_p3", instruction, "Ampersand");
				break;
				
			case (2):
				Language.Manager.Localize("Tutorial3_0_p4", instruction, "Ampersand");
				break;
				
			case (3):
				Language.Manager.Localize("Tutorial3_0_p5", instruction, "Ampersand");
				break;
				
			case (4):
				Language.Manager.Localize("Tutorial3_0_p6", instruction, "Ampersand");
				break;
				
			case (5):
				Language.Manager.Localize("Tutorial3_0_p7", instruction, "Ampersand");
				break;

				
			case (6):
				Language.Manager.Localize("Tutorial3_1_p1", instruction, "Ampersand");
				break;

			case (7):
				Language.Manager.Localize("Tutorial3_1_p2", instruction, "Ampersand");
				break;

			case (8):
				Language.Manager.Localize("Tutorial3_1_p3", instruction, "Ampersand");
				break;

			case (9):
				Language.Manager.Localize("Tutorial3_1_p4", instruction, "Ampersand");
				break;

			case (10):
				Language.Manager.Localize("Tutorial3_1_p5", instruction, "Ampersand");
				break;

			case (11):
				Language.Manager.Localize("Tutorial3_1_p6", instruction, "Ampersand");
				break;

			case (12):
				Language.Manager.Localize("Tutorial3_1_p7", instruction, "Ampersand");
				break;

			case (13):
				Language.Manager.Localize("Tutorial3_1_p8", instruction, "Ampersand");
				break;

				
			case (14):
				ResetBackgrounds();
				SetUiTextureTransform(p_back_bg, 1f, defaultShader);
				SetUiTextureTransform(e_front_bg, -1f, defaultShader);
				instruction.transform.localPosition = new Vector3(77f, -4f, 0f);
				skipButton.localPosition = new Vector3(283f, -203f, -5f);
				Combat.Manager.ShowMonsterInfo(players[0], false);

				// Passes the first party monster's own skill list to RigLoadSkills, then turns the
				// battle menu off.
				Combat.Manager.RigLoadSkills(players[0], players[0].SkillList);
				Combat.Manager.ToggleBattleMenu(false);

				Language.Manager.Localize("Tutorial3_2_p1", instruction, "Ampersand");
				break;
				
			case (15):
				Language.Manager.Localize("Tutorial3_2_p2", instruction, "Ampersand");
				break;
				
			case (16):
				Language.Manager.Localize("Tutorial3_2_p3", instruction, "Ampersand");
				break;
				
			// On the first pass this gives the reward and sets UIstarter, and the counter goes
			// from 17 to 18. Case 18 shows the gold text and resets the counter to 16, the
			// increment makes it 17, so the next call returns here and, finding the key, fades
			// out.
			case (17):
				if(SecurePrefs.HasKey("UIstarter"))
				{
					Mission.Manager.SaveRegionProgress();
					TweenFade();
					// This becomes 101 after the increment and matches no case, so later calls
					// have no effect.
					instructionCtr = 100;
				}else{
					Item.Manager.ItemReward("item_herbPotion");
					Item.Manager.ItemReward("item_herbPotion");
					Item.Manager.ItemReward("item_herbPotion");
					Game.Manager.PlayerGold += goldReward;
					
					SecurePrefs.SetInt("UIstarter", 1);
					
					Language.Manager.Localize("Tutorial3_2_p4", instruction, "Ampersand");
				}
				
				break;	

			case (18):
				instruction.text = "Received " + goldReward + " folkstones";
				instructionCtr = 16; // call again next instruction after backtracking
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
		// The tweener calls TweenFadeCallback by name on this object when the one-second fade
		// ends, so the method name must match this string.
		tColor.callWhenFinished =  "TweenFadeCallback";
		
		curtain.SetActive(true);
	}
	
	public void TweenFadeCallback()
	{
		SaveData.Manager.SaveTutorial(2);
		Combat.Manager.EndGame();
	}
	
	public void SkipTutorial()
	{
		Dialogue.Manager.TutorialSkipped();
		contents.SetActive(true);
		instruction.text = string.Empty;

		if(SecurePrefs.HasKey("UIstarter"))
		{
			Mission.Manager.SaveRegionProgress();
			TweenFade();
			instructionCtr = 100;
		}else{
			Item.Manager.ItemReward("item_herbPotion");
			Item.Manager.ItemReward("item_herbPotion");
			Item.Manager.ItemReward("item_herbPotion");

			Game.Manager.PlayerGold += goldReward;
			
			SecurePrefs.SetInt("UIstarter", 1);

			// The second call sees UIstarter set and takes the fade branch, so the rewards are
			// granted only once.
			SkipTutorial();
		}

	}	
	
}
