/*
 * Resets the backgrounds, shows the contents and enables every blocking collider, then moves the
 * dialogue trigger index past this step and reports the activity finished at once.
 */
using UnityEngine;

public class Tutorial3 : Tutorial 
{
	public GameObject[] collider_blocks;

	public override void LaunchDialogueUI()
	{
		ResetBackgrounds();
		contents.SetActive(true);
		SetColliderBlocks(true);
		Dialogue.Manager.UpdateTriggerIndex(this.sequenceIndex + 1);
		Dialogue.Manager.ActivityFinished();
	}	

	public override void HideDialogueUI()
	{
		contents.SetActive(false);
	}

	/******************************** SELF METHODS ********************************/
	public void SetColliderBlocks(bool boo)
	{
		for(int i = 0; i < collider_blocks.Length; i++)
			collider_blocks[i].SetActive(boo);
	}

}
