/// <summary>
/// Runs a capture minigame in which one tile, numbered 1 to 5, lights up and must be pressed before
/// the pattern moves on. TweenSettings resets the score and clock and starts the game. Update
/// reshuffles the tiles when their time runs out, and it reports five hits as success or more than
/// 7 seconds as failure.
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
		// Random.Range with ints excludes the top value, so the lit tile is 1 to 5 and sprite i+1
		// shows the card.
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
		timerTarget = UnityEngine.Random.Range(1f, 3f);
		lockOut = false;
	}

	public void Update()
	{
		if(startCapture && !lockOut)
		{
			if(timer > timerTarget)
			{
				// RandomizePattern clears lockOut again, so each 1 to 3 second window ends in a
				// new pattern.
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
				// A miss costs a whole second of the 7-second capture clock.
				captureTimer++;
			}
			
			currentID = 0;
			sprite.MakePixelPerfect();
			
			TweenAlpha ta = UITweener.Begin<TweenAlpha>(sprite.gameObject, 1);
			ta.method = UITweener.Method.EaseOut;
			ta.from = 1;
			ta.to = 0;
			
			RandomizePattern();
			
		}
	}

}
