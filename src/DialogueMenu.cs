using System.Collections.Generic;

/// <summary>
/// Base of the tutorial menus. While registered, a menu waits for its step: when Dialogue reaches
/// the menu's sequenceIndex in the mission whose stage the menu names in dialogueTrigger, the menu
/// launches, and it lets the step go on itself. A step that no menu takes goes on at once.
/// </summary>
public class DialogueMenu : Identity {

	private static List<DialogueMenu> menus = new List<DialogueMenu>();
	public int sequenceIndex;
	public string dialogueTrigger = string.Empty;

	public override void RegisterThis(){
		base.RegisterThis();
		if(menus.Contains(this)){
			return;
		}
		if(menus.Count == 0){
			Dialogue.dialogueTrigger += TriggerDialogue;
		}
		menus.Add(this);
	}

	public override void UnregisterThis(){
		base.UnregisterThis();
		if(menus.Remove(this) && menus.Count == 0){
			Dialogue.dialogueTrigger -= TriggerDialogue;
		}
	}

	public static void TriggerDialogue(int sequence, string methodName){
		DialogueMenu menu = menus.Find(m => m.sequenceIndex == sequence && m.dialogueTrigger == Mission.Manager.dialogueTrigger);
		if(menu != null){
			// The menu of the step before stays on show until the next one launches.
			foreach(DialogueMenu other in menus.ToArray()){
				if(other != menu){
					other.HideDialogueUI();
				}
			}
			menu.LaunchDialogueUI();
		}else{
			Dialogue.Manager.ActivityFinished();
		}
	}

	public virtual void LaunchDialogueUI(){
		Dialogue.Manager.ActivityFinished();
	}

	public virtual void HideDialogueUI(){
	}
}
