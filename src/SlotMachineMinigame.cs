/// <summary>
/// Runs a capture slot machine. InitializeSlotMachine builds nine YES or NO faces from the target's
/// HP ratio and the capture chance, gives that same set to every reel, starts each reel at a random
/// point and tweens the panel in. The button toggles through BeginSlotRoll, and isRolling decides
/// whether a press starts or stops the reels. Reels start 0.3 seconds apart and stop 0.6 seconds
/// apart. EvaluateSlotRolls then counts the winning reels and reports capture success or failure to
/// Combat.Manager. selectionLock keeps a second panel tween from starting while one is running.
/// </summary>
[System.Serializable]
public class SlotItemRanges{
	public string slot_name;
	/// <summary>
	/// A time point in the reel animation, used as a random start point and as a threshold in
	/// GetTimeReference.
	/// </summary>
	public float centered;
}

public class SlotMachineMinigame : UnityEngine.MonoBehaviour
{
	public UITweener settingsTweener;
	public UIButtonEvent buttonEvent;
	public UILabel instruction;
	
	/// <summary>
	/// When set, the fixed face pattern is returned unchanged.
	/// </summary>
	public bool isRigged;
	/// <summary>
	/// When set, capture succeeds whatever the reels show.
	/// </summary>
	public bool autoCap;
	private float tweenDuration = 0.4f;
	/// <summary>
	/// Set while a panel tween runs; TweenSettings and UnTweenSettings return early while it is
	/// true.
	/// </summary>
	private bool selectionLock;
	/// <summary>
	/// False means the next button press starts the reels; true means it stops them.
	/// </summary>
	private bool isRolling;
	
	public SlotRollController[] slotRoll;
	
	public System.Collections.Generic.List<SlotItemRanges> slot_item_ranges = new System.Collections.Generic.List<SlotItemRanges>();
	
	private static string yes = "button-YES";
	private static string no = "button-NO";
	
	
	public void InitializeSlotMachine(float minHP, float maxHP, float captureChance)
	{
        Language.Manager.Localize("MinigameInstructions1", instruction, "Ampersand");
        string[] val = GenerateSlotNames(minHP, maxHP, captureChance);
        for (int i = 0; i < val.Length; i++)
        {
            UnityEngine.Debug.Log("Slot Item Names: " + val[i]);
        }
        for (int i = 0; i < slotRoll.Length; i++)
        {
            slotRoll[i].AssignSlotItems(val);
            // slot_item_ranges must hold at least one entry, or indexing it fails; each reel gets
            // the centered value of a randomly chosen entry.
            slotRoll[i].RandomizeAnimationStart(slot_item_ranges[UnityEngine.Random.Range(0, slot_item_ranges.Count)].centered);
        }
        TweenSettings();
		
	}
	
	public string[] GenerateSlotNames(float minHP, float maxHP, float captureChance)
	{
		// The default pattern has four YES faces among nine and is kept as is when rigged.
		string[] val = new string[]{no, yes, no, no, yes, no, no, yes, yes};
		
		bool hasYes = false;
		
		if(!isRigged)
		{
			for(int i=0; i < val.Length; i++)
			{
				float captureMultiplier = 1;
				// The multiplier depends only on the HP ratio, so every pass computes the same
				// value. Later checks overwrite earlier ones, so the lowest threshold met wins: a
				// ratio of 0.25 passes the 0.7, 0.5 and 0.3 checks and ends at 3.
				if((minHP/maxHP) < 0.7f)
				{
					captureMultiplier = 1.5f;
				}
				if((minHP/maxHP) < 0.5f)
				{
					captureMultiplier = 2f;
				}
				if((minHP/maxHP) < 0.3f)
				{
					captureMultiplier = 3f;
				}
				if((minHP/maxHP) < 0.1f)
				{
					captureMultiplier = 5f;
				}
				
				float capChance = captureChance * captureMultiplier;
				
				// The upper bound of the random draw uses captureChance plus the multiplier. With
				// captureChance 20 and a ratio of 0.25, the multiplier is 3, capChance is 60 and
				// rand is drawn from 0 to 76, since the bound 100 - 23 = 77 is exclusive.
				int rand = UnityEngine.Random.Range(0,100 - (UnityEngine.Mathf.RoundToInt(captureChance + captureMultiplier)));
				
				// A face is YES only when the rounded capChance is strictly greater than the draw;
				// with capChance 60 that is a draw of 0 to 59.
				val[i] = UnityEngine.Mathf.RoundToInt(capChance) > rand ? yes : no;
				
				UnityEngine.Debug.Log("Capture Chance: " + capChance + " Generated Chance " + rand + " Slot Item Name: "+ val[i] + " has yes: " + hasYes);
				
				if(val[i] == yes)
				{
					hasYes = true;
				}
			}
			// If no face came up YES and the chance is nonzero, one random face is forced to YES,
			// so at least one is on the reels. A zero chance can leave all faces NO.
			if(!hasYes && captureChance != 0)
				val[UnityEngine.Random.Range(0, val.Length)] = yes;
		}
		
		return val;
	}
	
	/// <summary>
	/// Plays the panel in and disables the button until ClearSelectionLock has been authorized.
	/// </summary>
	public void TweenSettings()
	{
		if (selectionLock)
			return;
		
		buttonEvent.enabled  = false;
		
		selectionLock = true;
		
		settingsTweener.eventReceiver = this.gameObject;
		settingsTweener.callWhenFinished = "ClearSelectionLock";
		settingsTweener.duration = tweenDuration;
		settingsTweener.Play(true);
	}
	
	/// <summary>
	/// Plays the panel out; BackToMain only clears the lock and leaves the button as it was.
	/// </summary>
	public void UnTweenSettings()
	{
		if (selectionLock)
			return;
			
		selectionLock = true;
		
		settingsTweener.eventReceiver = this.gameObject;
		settingsTweener.callWhenFinished = "BackToMain";
		settingsTweener.duration = tweenDuration;
		settingsTweener.Play(false);
	}
	
	public void ClearSelectionLock()
	{
		
		// Unlocking is passed to Dialogue.Manager.AuthorizeActivity, with
		// AuthorizeSlotMachineClear as the step to run.
		Dialogue.Manager.AuthorizeActivity(AuthorizeSlotMachineClear);
	}
	
	public void AuthorizeSlotMachineClear()
	{
		// Re-enabling the button with isRolling false makes the next press start the reels.
		isRolling = false;
		buttonEvent.enabled  = true;
		selectionLock = false;
	}
	
	void BackToMain()
	{
		selectionLock = false;
	}
	/// <summary>
	/// The first press starts the reels and the next press stops them. The button is disabled
	/// during the start sequence and from the stop on.
	/// </summary>
	public void BeginSlotRoll()
	{
		if(!isRolling)
		{
			buttonEvent.enabled = false;
			StartCoroutine(PlaySlotRollDelay());
		}
		else
		{
			buttonEvent.enabled = false;
			StartCoroutine(RandomizeStop());
		}
	}
	
	/// <summary>
	/// The timer starts at 0, so even the first reel waits just over 0.3 seconds; with three reels
	/// the last one starts after about 0.9 seconds. After a further 0.2 seconds the button comes
	/// back with its stop meaning.
	/// </summary>
	public System.Collections.IEnumerator PlaySlotRollDelay()
	{
		UnityEngine.Debug.Log("BeginSlotRoll");
		int ctr = 0;
		float timer = 0;
		float interval = 0.3f;
		while(ctr < slotRoll.Length)
		{
			if(timer > interval)
			{
				slotRoll[ctr].Play("slotrollanim");
				ctr++;
				timer = 0;
			}
			else
			{
				
				timer += UnityEngine.Time.deltaTime;
			}
			
			yield return null;
		}
		yield return new UnityEngine.WaitForSeconds(0.2f);
		isRolling = true;
		Language.Manager.Localize("MinigameInstructions2", instruction, "Ampersand");
		buttonEvent.enabled = true;
	}
	
	/// <summary>
	/// Scans every range in list order and keeps the last entry whose centered is below time. It
	/// returns that entry's index minus one and its centered value, or two zeros when none matches.
	/// With centered values 0, 0.5 and 1 and a time of 0.7, it returns 0 and 0.5.
	/// </summary>
	public float[] GetTimeReference(float time)
	{
		float[] refs = new float[2];
		for(int i=0; i < slot_item_ranges.Count; i++)
		{
			if(time > slot_item_ranges[i].centered)
			{
				refs[0] = i-1;
				refs[1] = slot_item_ranges[i].centered;
			}
		}
		return refs;
	}
	
	/// <summary>
	/// Each reel stops once just over 0.6 seconds of frame time have passed since the previous one,
	/// the first included.
	/// </summary>
	public  System.Collections.IEnumerator RandomizeStop()
	{
		int ctr = 0;
		float timer = 0;
		float interval = 0.6f;
		
		
		while(ctr < slotRoll.Length)
		{
			if(timer > interval)
			{
				slotRoll[ctr].Stop();
				ctr++;
				timer = 0;
			}
			else
			{
				timer += UnityEngine.Time.deltaTime;
			}
			yield return null;
		}
		
		
		isRolling = false;
		// The button stays disabled, so no new roll can start while the result is evaluated or
		// after it.
		buttonEvent.enabled  = false;
		StartCoroutine(EvaluateSlotRolls());
	}
	
	public  System.Collections.IEnumerator EvaluateSlotRolls()
	{
		int winningReels = 0;
		for(int x=0; x < slotRoll.Length; x++)
		{
			if(slotRoll[x].GetSlotResult())
			{
				winningReels++;
			}
			// winningReels is the running count up to this reel, not this reel's own result.
			UnityEngine.Debug.Log("Slot Roll Result: " + slotRoll[x].slot_item[slotRoll[x].setIndex].spriteName + " isCaptured: " + winningReels);
		}
		yield return new UnityEngine.WaitForSeconds(1f);
		// At least three winning reels are needed unless autoCap is set; the result is reported
		// after a one-second pause.
		if( winningReels >= 3 || autoCap)
			Combat.Manager.MonsterCaptureSuccess();
		else
			Combat.Manager.MonsterCaptureFailed();
	}
	
}
