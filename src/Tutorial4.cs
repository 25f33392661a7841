/*
 * Resets the backgrounds, advances the dialogue trigger index by one, and finishes immediately.
 */
using UnityEngine;

public class Tutorial4 : Tutorial
{
		public override void LaunchDialogueUI ()
		{
				ResetBackgrounds ();
				Dialogue.Manager.UpdateTriggerIndex (this.sequenceIndex + 1);
				Dialogue.Manager.ActivityFinished ();
		}
}
