/// <summary>
/// Jitters this transform around the pose captured in Awake. isLocal must be set before Awake,
/// because the origin is read in world or local space only then.
/// </summary>
public class CameraShake : UnityEngine.MonoBehaviour {
	
	public UnityEngine.Vector3 originPosition;
	public UnityEngine.Quaternion originRotation;
	public float shakeDecay;
	public float shakeIntensity;
	public float intensityValue;
	
	private UnityEngine.Transform myTrans;
	
	public bool isLocal;
    	
    	public bool restrictRotX;
    	public bool restrictRotY;
    	public bool restrictRotZ;
    	public bool restrictRotW;
    	
    	public bool returnToPos = true;
	void Awake()
	{
		 myTrans = transform;
		 if(!isLocal)
		 {
			originPosition = myTrans.position;
			originRotation = myTrans.rotation;
		 }
		 else
		 {
			originPosition = myTrans.localPosition;
			originRotation = myTrans.localRotation;
		 }
	}
	
	void OnEnable () 
	{
		
	}
	void Update()
	{
		if(shakeIntensity > 0)
		{
			if(!isLocal)
			{
				// The offset lies inside a sphere of radius shakeIntensity, so an intensity of
				// 0.05 moves the object at most 0.05 units.
				myTrans.position = originPosition + UnityEngine.Random.insideUnitSphere * shakeIntensity;
				// Each quaternion component moves independently by up to ±0.2 × intensity. A
				// restrict flag sets that component to 0 rather than holding it at its origin
				// value.
				myTrans.rotation = new UnityEngine.Quaternion(
												(restrictRotX ? 0 : 1) * (originRotation.x + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f),
												(restrictRotY ? 0 : 1) * (originRotation.y + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f),
												(restrictRotZ ? 0 : 1) * (originRotation.z + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f),
												(restrictRotW ? 0 : 1) * (originRotation.w + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f));
			}
			else
			{
				myTrans.localPosition = originPosition + UnityEngine.Random.insideUnitSphere * shakeIntensity;
				myTrans.localRotation = new UnityEngine.Quaternion(
												(restrictRotX ? 0 : 1) * (originRotation.x + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f),
												(restrictRotY ? 0 : 1) * (originRotation.y + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f),
												(restrictRotZ ? 0 : 1) * (originRotation.z + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f),
												(restrictRotW ? 0 : 1) * (originRotation.w + UnityEngine.Random.Range(-shakeIntensity, shakeIntensity)* 0.2f));
				
			}
			// Decay is per frame, not per second, so duration depends on frame rate. With Shake's
			// 0.001, an intensity of 0.05 lasts 50 frames, about 0.83 s at 60 fps.
			shakeIntensity -= shakeDecay;
		}
		else if(returnToPos)
		{
			if(!isLocal)
			{
				if(myTrans.position != originPosition)
					myTrans.position = originPosition;
				if(myTrans.rotation != originRotation)
					myTrans.rotation = originRotation;
			}
			else
			{
				if(myTrans.localPosition != originPosition)
					myTrans.localPosition = originPosition;
				if(myTrans.localRotation != originRotation)
					myTrans.localRotation = originRotation;
			}
		}
	}
	
	/// <summary>
	/// Keeps the current shakeDecay, so with a decay of 0 the shake lasts until BeginShake(false).
	/// </summary>
	public void BeginShake(bool boo)
	{
		if(boo)
			shakeIntensity = intensityValue;
		else
			shakeIntensity = 0;
		
	}
	
	/// <summary>
	/// Always replaces the decay with 0.001, whatever the inspector holds.
	/// </summary>
	public void Shake(float intesity)
	{
		shakeIntensity = intesity;
		shakeDecay = 0.001f;
	}
}
public static class CameraExtension{
	
	/// <summary>
	/// Shakes only the first CameraShake whose camera is enabled. FindObjectsOfType skips inactive
	/// objects, and when nothing matches the call does nothing.
	/// </summary>
	public static void ShakeCamera(float intensity)
	{
		CameraShake[] arrCS = (CameraShake[]) UnityEngine.Object.FindObjectsOfType(typeof(CameraShake));
		
		CameraShake shakecam = null;
		
		for(int i=0;i<arrCS.Length;i++)
		{
			// Needs a Camera on the same object as the CameraShake.
			if(arrCS[i].camera.enabled)
			{ 
				shakecam = arrCS[i];
				break;
			}
			
		}
		
		if(shakecam != null)
		{
			shakecam.Shake(intensity);
		}
		
		
	}
}
public class CanBeSelectedEffect : UnityEngine.MonoBehaviour
{
	public UITweener uiTweener;
	public UnityEngine.GameObject g;
	
	/// <summary>
	/// true plays forward and then calls StartParticleEffects. false plays in reverse and then
	/// returns the object to the pool. The layer is copied from the parent and the scale reset to 1
	/// on every use.
	/// </summary>
	public void Play(bool boo, UnityEngine.GameObject go)
	{
		g = go;	
		CombatSetup.Manager.SetLayerRecursively(this.gameObject, this.transform.parent.gameObject.layer);
		this.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
		if(!boo)
		{
			uiTweener.callWhenFinished = "RemoveThisObject";
		}
		else
			uiTweener.callWhenFinished = "StartParticleEffects";
		
		
		uiTweener.Play(boo);
	}
	
	public void StartParticleEffects()
	{
		
	}
	
	public void RemoveThisObject()
	{
		Resource.Manager.ReleaseObject(this.gameObject);
	}
}
public class DefeatPanel : UnityEngine.MonoBehaviour 
{	
	public UITweener defeatTweener;
	private bool selectionLock;
	private float tweenDuration = 0.4f;
	
	public UILabel reviveCost;
	
	/// <summary>
	/// selectionLock drops calls while a tween runs. Only the tween's finish callback clears it, so
	/// a tween that never finishes leaves the panel locked.
	/// </summary>
	public void TweenDefeat()
	{
		if (selectionLock)
			return;
		
		selectionLock = true;
		// The cost is read each time the panel opens, so it reflects the current revive price.
		reviveCost.text = DeathMonitorController.Instance.ReviveCost + string.Empty;
		
		defeatTweener.eventReceiver = this.gameObject;
		defeatTweener.callWhenFinished = "ClearSelectionLock";
		defeatTweener.duration = tweenDuration;
		defeatTweener.Play(true);
	}
	
	public void UnTweenDefeat()
	{
		if (selectionLock)
			return;
			
		selectionLock = true;
		
		defeatTweener.eventReceiver = this.gameObject;
		defeatTweener.callWhenFinished = "ResumeGame";
		defeatTweener.duration = tweenDuration;
		defeatTweener.Play(false);
	}
	
	
	
	public void ClearSelectionLock()
	{
		selectionLock = false;
	}
	
	void BackToMain()
	{
		selectionLock = false;
		Combat.Manager.EndGame();
	}
	
	public void PurchaseRevive()
	{
		// Not enough gold makes this return without feedback.
		if(Game.Manager.PlayerGold < DeathMonitorController.Instance.ReviveCost)
			return;
		
		// Time scale, gold, the party and the death monitor are all updated before the panel
		// slides away.
		UnityEngine.Time.timeScale = 1.0f;
		Game.Manager.PlayerGold -= DeathMonitorController.Instance.ReviveCost;
		CombatSetup.Manager.InitializePlayers();
		
		UnTweenDefeat();
		DeathMonitorController.Instance.EngkantosRevived();
	}
	
	/// <summary>
	/// If the defeat happened on the enemy's turn, the turn is passed on once the panel has closed.
	/// </summary>
	public void ResumeGame()
	{
		selectionLock = false;
        if(Combat.Manager.currentTurn == Affiliation.enemy)
		    Combat.Manager.ChangeTurn();
	}
}
public class EngkantoUtil{
	
	public EngkantoUtil ()
	{
	}
	
	/// <summary>
	/// none, and any value not listed, yield an empty name. wind uses the "air_element" sprite.
	/// </summary>
	public static string GetElementSpriteName(ElementAffinity element)
	{
		string name = string.Empty;
		switch(element)
		{
		case ElementAffinity.none:
			name = string.Empty;
			break;
		case ElementAffinity.fire:
			 name = "fire_element";	
			break;
		case ElementAffinity.water:
			 name = "water_element";	
			break;
		case ElementAffinity.wind:
			 name = "air_element";	
			break;
		case ElementAffinity.earth:
			 name = "earth_element";	
			break;
		}
		
		return name;
	}
}
public class ExpEvaluation : UnityEngine.MonoBehaviour {
	
	UILabel label;
	TweenValue tv;
	public string suffix;
	
	
	public void Text(string str)
	{
		if(label == null)
		{
			label = this.gameObject.GetComponent<UILabel>();
			
		}
			
		label.text = str;
	}
	
	/// <summary>
	/// Requires a TweenValue on this object. While it runs, the label shows the rounded value plus
	/// the suffix, for example 0 to 120 with " EXP" shows "37 EXP" part way.
	/// </summary>
	public void PlayTweenValue(float fr, float to, float duration, float delay, string suff)
	{
		if(label == null)
		{
			label = this.gameObject.GetComponent<UILabel>();
		}
		
		tv = this.GetComponent<TweenValue>();
		tv.delay = delay;
		tv.duration = duration;
		tv.from = fr;
		tv.to = to;
		// Sets the start value at once so the first frame does not show the previous run's value.
		tv.Value = tv.from;
		suffix = suff;
		
		tv.Play(true);
	}
	
	public void Update()
	{
		if(tv != null)
		{
			if(tv.enabled)
			{
				if(label != null)
					label.text = UnityEngine.Mathf.RoundToInt(tv.Value) + suffix;
			}
			else
			{
				// After the tween stops, the final value is written every frame and is not
				// rounded, so 120.5 shows as "120.5". A "LEVEL UP!" set through Text is left as it
				// is.
				if(label.text == "LEVEL UP!")
				{
					label.text = "LEVEL UP!";
				}
				else
				{
					label.text = tv.to + suffix;
				}
			}
			
		}
	}
}
public class FloatingText : UnityEngine.MonoBehaviour {
	
	public UILabel label;
	public UISprite sprite;
	public UnityEngine.Vector3 frPos = new UnityEngine.Vector3(0, 0, -1);
	public float toPos = 10;
	public UnityEngine.Color frColor;
	public UnityEngine.Color toColor;
	
	public bool resetFloat = true;
	
	/// <summary>
	/// Moves from frPos to x 0, y ±toPos, z -1, and fades after delay. Both graphics start
	/// invisible.
	/// </summary>
	public void PlayFloatingText(string text, float delay, float duration, FloatingTextDirection direction, string icon, UnityEngine.Color iconColor)
	{
		sprite.alpha =0f;
		label.alpha = 0;
		TweenPosition tp = UITweener.Begin<TweenPosition>(this.gameObject, duration);
		tp.method = UITweener.Method.EaseOut;
		
		tp.delay = delay;
		tp.from = frPos;
		switch(direction){
		case FloatingTextDirection.up:
			tp.to = new UnityEngine.Vector3(0, toPos, -1);
			break;
		case FloatingTextDirection.down:
			tp.to = new UnityEngine.Vector3(0, -toPos, -1);
			break;
		}
		
		TweenAlpha ta;
		// With an empty icon, the sprite stays at alpha 0.
		if(icon != string.Empty)
		{
			ta = UITweener.Begin<TweenAlpha>(sprite.gameObject, duration);
			ta.delay = delay;
			ta.from = 1f;
			ta.to = 0;
			
			sprite.spriteName = icon;
			sprite.color = iconColor;
		}
		ta = UITweener.Begin<TweenAlpha>(label.gameObject, duration);
		ta.delay = delay;
		ta.from = 1f;
		ta.to = 0;
		
		
		
		
		label.text = text;
		// Only the label's fade reports completion, so the object is returned to the pool at its
		// end. With resetFloat off, it stays in place.
		ta.eventReceiver = this.gameObject;
		ta.callWhenFinished = "ResetFloatingText";
		
	}
	 
	public void ResetFloatingText()
	{
		if(resetFloat)
		{
			Resource.Manager.ReleaseObject(this.gameObject);
		}
	}
}
public class InactiveFade : UnityEngine.MonoBehaviour {
	
	public UnityEngine.GameObject left_button;
	public UnityEngine.GameObject right_button;
	
	public UISprite left_sprite;
	public UISprite right_sprite;
	
	public void Awakr()
	{
		left_sprite = left_button.GetComponent<UISprite>();
		right_sprite = right_button.GetComponent<UISprite>();
	}
	
	public void SetHover()
	{
		ShowButtons(0.0f);
		HideButtons(2.0f);
	}
	
	public void OnDisable()
	{
		StopCoroutine("FadeTimeout");
		ShowButtons(0.3f);
	}
	
	public void OnPress(bool boo)
	{
		if(boo)
		{
			StopCoroutine("FadeTimeout");
			ShowButtons(0.3f);
			
		}
		else
		{
			StartCoroutine("FadeTimeout");
		}
	}
	
	/// <summary>
	/// Counts scaled time, so at a time scale of 0 the buttons never fade. Otherwise they fade over
	/// 0.7 s after just over 1 s.
	/// </summary>
	public System.Collections.IEnumerator FadeTimeout()
	{
		float t = 0;
		bool boo = true;
		while(boo)
		{
			if(t > 1f)
			{
				t = 0;
				HideButtons(0.7f);
				boo = false;
			}
			else
				t += UnityEngine.Time.deltaTime;
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Both fades restart from a fixed alpha, so a button part way through a fade jumps first.
	/// </summary>
	public void HideButtons(float f)
	{
		TweenAlpha ta = UITweener.Begin<TweenAlpha>(left_button, f);
		ta.from = 1;
		ta.to = 0;
		
		ta = UITweener.Begin<TweenAlpha>(right_button, f);
		ta.from = 1;
		ta.to = 0;
	}
	
	public void ShowButtons(float f)
	{
		TweenAlpha ta = UITweener.Begin<TweenAlpha>(left_button, f);
		ta.from = 0;
		ta.to = 1;
		
		ta = UITweener.Begin<TweenAlpha>(right_button, f);
		ta.from = 0;
		ta.to = 1;
		
	}
}
/// <summary>
/// Clicks are ignored until a monster has been set.
/// </summary>
public class MonsterCapture : UnityEngine.MonoBehaviour
{
	public MonsterBase monBase;
	
	public void SetMonsterBase(MonsterBase mb)
	{
		monBase = mb;	
	}
	
	public void OnClick()
	{
		if (monBase != null)
		{
			Combat.Manager.PlayMonsterCapture(monBase);
		}
	}
}
/// <summary>
/// A capture needs 5 correct taps within 7 s of capture time, and each wrong tap adds 1 s. Success
/// is checked before the timeout.
/// </summary>
public class MonsterCaptureGame : UnityEngine.MonoBehaviour 
{
	
	public int currentID;
	public int correctCtr;
	
	public float captureTimer;
	
	public float timer;
	public float timerTarget;
	
	public UISprite sprite;
	
	public UISprite[] captureSprites;
	
	public bool lockOut;
	
	public bool startCapture;
	
	public void TweenSettings()
	{
		correctCtr = 0;
		captureTimer = 0;
		startCapture = true;
		sprite.spriteName = "gray-tile";
		sprite.MakePixelPerfect();
		RandomizePattern();
	}
	
	public void RandomizePattern()
	{
		// The integer Range excludes its maximum, giving 1..5 and matching captureSprites[id-1].
		// Entries past the fifth are never highlighted.
		currentID = UnityEngine.Random.Range(1, 6);
		for(int i=0; i<captureSprites.Length; i++)
		{
			if(i+1 != currentID)
			{
				captureSprites[i].spriteName = "gray-tile";
			}
			else
			{
				captureSprites[i].spriteName = "card";
			}
			
			captureSprites[i].MakePixelPerfect();
		}
		
		timer = 0;
		// The pattern reshuffles by itself after 1–3 s, whether or not a tap came.
		timerTarget = UnityEngine.Random.Range(1f, 3f);
		lockOut = false;
	}

	public void Update()
	{
		if(startCapture && !lockOut)
		{
			if(timer > timerTarget)
			{
				lockOut = true;
				RandomizePattern();
			}
			else
				timer += UnityEngine.Time.deltaTime;
			
			
			if(correctCtr >= 5)
			{
				startCapture = false;
				Combat.Manager.MonsterCaptureSuccess();
			}
			
			
			if(captureTimer > 7f)
			{
				startCapture = false;
				Combat.Manager.MonsterCaptureFailed();
			}
			else
				captureTimer += UnityEngine.Time.deltaTime;
			
		}
	}
	
	public void PatternInput(int i)
	{
		if(startCapture && !lockOut)
		{
			lockOut = true;
			sprite.alpha = 1f;
			
			if(currentID == i)
			{
				correctCtr++; 
				sprite.spriteName = "button-YES";
			}
			else
			{
				sprite.spriteName = "button-NO";
				captureTimer++;
			}
			
			currentID = 0;
			sprite.MakePixelPerfect();
			
			// Each tap's YES/NO mark fades out over 1 s.
			TweenAlpha ta = UITweener.Begin<TweenAlpha>(sprite.gameObject, 1);
			ta.method = UITweener.Method.EaseOut;
			ta.from = 1;
			ta.to = 0;
			
			RandomizePattern();
			
		}
	}

}
public class SelectedEngkantoEffect : UnityEngine.MonoBehaviour 
{
	public UITweener uiTweener;
	public UISprite sprite;
	
	public UnityEngine.Animation animation;
	public UnityEngine.ParticleSystem particleSystem;
	public void OnEnabled()
	{
		uiTweener.Play(false);
	}
	public void PlayerSelected(bool boo, int depth)
	{
		CombatSetup.Manager.SetLayerRecursively(this.gameObject, this.transform.parent.gameObject.layer);
		this.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
		// The "rotate" animation plays slowly in reverse.
		animation["rotate"].speed = -0.1f;
		// The sprite is drawn one depth below the given depth, behind the selected unit.
		sprite.depth = depth - 1;
		if(!boo)
		{
			// Particles vanish at once on deselect, before the reverse tween ends.
			particleSystem.Clear();
			particleSystem.Stop();
			uiTweener.callWhenFinished = "RemoveThisObject";
		}
		else
			uiTweener.callWhenFinished = "StartParticleEffects";
		
		
		uiTweener.Play(boo);
	}
	
	public void StartParticleEffects()
	{
		particleSystem.Play(true);
	}
	
	public void RemoveThisObject()
	{
		
		Resource.Manager.ReleaseObject(this.gameObject);
	}
	
}
public class SkillsInfo : UnityEngine.MonoBehaviour {
	public UISprite skillSprite;
	public UILabel skillName;
	public UILabel skillDescription;
	
	public void Clear () 
	{
		skillSprite.spriteName = "skillbox";
		skillSprite.MakePixelPerfect();
		skillName.text = string.Empty;
		skillDescription.text = string.Empty;
	}
	
	/// <summary>
	/// The same name is used as the sprite, the localization key and the skill lookup, so all three
	/// must match.
	/// </summary>
	public void Initialize(string name, MonsterSheet monSheet)
	{
		skillSprite.spriteName = name;
		skillSprite.MakePixelPerfect();
		Language.Manager.Localize(name, skillName, "Ampersand");
		skillDescription.text = Skills.Manager.GetSkillDescription(name, monSheet);
	}

}
[System.Serializable]
public class SlotItemRanges{
	public string slot_name;
	public float centered;
}
public class SlotMachineMinigame : UnityEngine.MonoBehaviour
{
	public UITweener settingsTweener;
	public UIButtonEvent buttonEvent;
	public UILabel instruction;
	
	public bool isRigged;
	public bool autoCap;
	private float tweenDuration = 0.4f;
	private bool selectionLock;
	private bool isRolling;
	
	public SlotRollController[] slotRoll;
	
	public System.Collections.Generic.List<SlotItemRanges> slot_item_ranges = new System.Collections.Generic.List<SlotItemRanges>();
	
	private static string yes = "button-YES";
	private static string no = "button-NO";
	
	
	/// <summary>
	/// Every reel gets the same name list. slot_item_ranges must be non-empty, or the random pick
	/// indexes an empty list.
	/// </summary>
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
            slotRoll[i].RandomizeAnimationStart(slot_item_ranges[UnityEngine.Random.Range(0, slot_item_ranges.Count)].centered);
        }
        TweenSettings();
		
	}
	
	/// <summary>
	/// A rigged machine returns the fixed 9 entries, 4 of them YES. Otherwise each entry is drawn
	/// afresh.
	/// </summary>
	public string[] GenerateSlotNames(float minHP, float maxHP, float captureChance)
	{
		string[] val = new string[]{no, yes, no, no, yes, no, no, yes, yes};
		
		bool hasYes = false;
		
		if(!isRigged)
		{
			for(int i=0; i < val.Length; i++)
			{
				float captureMultiplier = 1;
				if((minHP/maxHP) < 0.7f)
				{
					captureMultiplier = 1.5f;
				}
				// Thresholds descend, so the lowest one met wins. At 20/100 HP (0.2) the
				// multiplier is 3.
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
				
				// With a captureChance of 10 and a multiplier of 3, capChance is 30 and rand is
				// 0..86, so a YES comes out when rand is below 30.
				int rand = UnityEngine.Random.Range(0,100 - (UnityEngine.Mathf.RoundToInt(captureChance + captureMultiplier)));
				
				val[i] = UnityEngine.Mathf.RoundToInt(capChance) > rand ? yes : no;
				
				UnityEngine.Debug.Log("Capture Chance: " + capChance + " Generated Chance " + rand + " Slot Item Name: "+ val[i] + " has yes: " + hasYes);
				
				if(val[i] == yes)
				{
					hasYes = true;
				}
			}
			// At least one YES is forced unless captureChance is 0.
			if(!hasYes && captureChance != 0)
				val[UnityEngine.Random.Range(0, val.Length)] = yes;
		}
		
		return val;
	}
	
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
		
		// The lock and button stay off until the dialogue system calls back.
		Dialogue.Manager.AuthorizeActivity(AuthorizeSlotMachineClear);
	}
	
	public void AuthorizeSlotMachineClear()
	{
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
	/// Reels start 0.3 s apart, the first after 0.3 s. The button returns 0.2 s after the last reel
	/// starts.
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
	/// Reels stop 0.6 s apart. The button stays disabled afterwards.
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
		buttonEvent.enabled  = false;
		StartCoroutine(EvaluateSlotRolls());
	}
	
	public  System.Collections.IEnumerator EvaluateSlotRolls()
	{
		int isCaptured = 0;
		for(int x=0; x < slotRoll.Length; x++)
		{
			if(slotRoll[x].GetSlotResult())
			{
				isCaptured++;
			}
			UnityEngine.Debug.Log("Slot Roll Result: " + slotRoll[x].slot_item[slotRoll[x].setIndex].spriteName + " isCaptured: " + isCaptured);
		}
		yield return new UnityEngine.WaitForSeconds(1f);
		// Three or more winning reels capture the monster, so with fewer reels only autoCap can
		// succeed.
		if( isCaptured >= 3 || autoCap)
			Combat.Manager.MonsterCaptureSuccess();
		else
			Combat.Manager.MonsterCaptureFailed();
	}
	
}
public class TrackListener : UnityEngine.MonoBehaviour {
	
	private UnityEngine.AudioSource audioSource;
	
	/// <summary>
	/// Polls every frame and removes the track once it stops playing, but never while the app is
	/// paused. With no AudioSource, the loop never runs.
	/// </summary>
	public System.Collections.IEnumerator CheckTrack()
	{
		audioSource = this.GetComponent<UnityEngine.AudioSource>();
		while(audioSource != null)
		{
			if(!audioSource.isPlaying && !Game.Manager.appIsPaused)
			{
				Audio.Manager.RemoveTrack(this.gameObject.name, audioSource);
				audioSource = null;
			}
			yield return null;
		}
	}
}
