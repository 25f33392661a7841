/*
 * Gates game actions: AuthorizeActivity stores one callback and reports its method name with the
 * current sequenceIndex to dialogueTrigger listeners, and ActivityFinished later runs it.
 */
using UnityEngine;

public class Dialogue : MonoBehaviour
{
	public delegate void DialogueTrigger(int sequence, string methodName);
	public static event DialogueTrigger dialogueTrigger;

	public delegate void SkipTutorial();
	public static event SkipTutorial skipTutorial;
	
    private static Dialogue manager;

	/// <summary>
	/// Holds only the latest callback; a second AuthorizeActivity before ActivityFinished replaces
	/// the first.
	/// </summary>
	private System.Action Callback;
	public int sequenceIndex;
	
    public static Dialogue Manager
    {
        get
        {
            if (manager == null)
            {
                manager = FindObjectOfType(typeof(Dialogue)) as Dialogue;	//Object holding dialogue manager's script.

                if (manager == null)
                {
                    manager = (Instantiate(Resources.Load("System/DialogueManager", typeof(GameObject))) as GameObject).GetComponent<Dialogue>();
                    manager.gameObject.name = "DialogueManager";
                }
            }

            return manager;
        }
    }

    public void Awake()
    {
        if (manager == null)
        {
            manager = this;
        }
			
		sequenceIndex = 0;
Debug.Log("dialogue manager " + this.gameObject.name);
    }
	
	public void AuthorizeActivity(System.Action callback)
	{
		Callback = callback;
		Debug.Log("Monitoring: " + callback.Method.Name);
		if (dialogueTrigger != null)
		{
			dialogueTrigger(sequenceIndex, callback.Method.Name);
		}
	}
	
	/// <summary>
	/// Sets the sequence number sent with later dialogueTrigger calls.
	/// </summary>
	public void UpdateTriggerIndex(int i)
	{
		sequenceIndex = i;
	}
	
	/// <summary>
	/// Runs the stored callback, such as one of Combat's Authorize methods.
	/// </summary>
	public void ActivityFinished()
	{
		Callback();
	}
	
	public void TutorialSkipped()
	{
		skipTutorial();
	}
}
