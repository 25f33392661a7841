/// <summary>
/// Sets up the first tutorial fight and then hands control back to the dialogue. It resets the
/// backgrounds and gives the two background textures opposite transform values. Double-click is
/// turned off for every member of both parties, and each enemy gets STR 10 and AGI 0. The item
/// manager is rigged to the herb potion purchase. Finally the trigger index moves to the next
/// sequence step and the activity is reported finished.
/// </summary>
public class Tutorial0 : Tutorial {
	
	public System.Collections.Generic.List<MonsterBase> enemies = new System.Collections.Generic.List<MonsterBase>();
	public System.Collections.Generic.List<MonsterBase> players = new System.Collections.Generic.List<MonsterBase>();
	public override void LaunchDialogueUI()
	{
		ResetBackgrounds();
		
		SetUiTextureTransform(p_back_bg, 1f, defaultShader);
		SetUiTextureTransform(e_front_bg, -1f, defaultShader);
		
		enemies = CombatSetup.Manager.GetEnemyParty();
		for(int i=0; i<enemies.Count; i++)
		{
			enemies[i].disableDoubleClick = true;
			enemies[i].STR = 10;
			enemies[i].AGI = 0;
		}
		
		players = CombatSetup.Manager.GetPlayerParty();
		for(int i=0; i<players.Count; i++)
		{
			players[i].disableDoubleClick = true;
		}
		Item.Manager.isRigged = true;
		Item.Manager.RigPurchaseItem("item_herbPotion");
		
		Dialogue.Manager.UpdateTriggerIndex(sequenceIndex+1);
		
		Dialogue.Manager.ActivityFinished();
	}

	
}
