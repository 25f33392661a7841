/*
 * Shows one engkanto's post-battle result. The experience count is tweened from its old to its new
 * value over three seconds after a one-second delay. When the tween ends, the new level is shown,
 * and a LEVEL UP text appears if the level rose.
 */
using UnityEngine;

public class VictoryController : MonoBehaviour {
	public UILabel engkanto, engkantoLevel, engkantoExp;
	public TweenValue tweenVal;
	
	private int LevelTo, LevelFrom;
	
	private bool islevelup;
	
	public void Start()
	{
		engkanto.text = string.Empty;
		engkantoLevel.text = string.Empty;
		engkantoExp.text = string.Empty;
	}
	
	public void SetText(string name, int levelFrom, int levelTo, int expFrom, int expTo)
	{
		engkanto.text = name;
		engkantoLevel.text = levelFrom + string.Empty;
		engkantoExp.text = expFrom + string.Empty;
		
		LevelTo = levelTo;
		LevelFrom = levelFrom;
		islevelup = false;
		
		tweenVal.delay = 1f;
		tweenVal.duration = 3f;
		tweenVal.from = expFrom;
		tweenVal.to 	= expTo;
		tweenVal.eventReceiver = gameObject;
		tweenVal.callWhenFinished = "UpdateLevel";
		tweenVal.Play(true);
	}
	
	public void UpdateLevel()
	{
		engkantoLevel.text = LevelTo + string.Empty;
		
		if(LevelTo > LevelFrom)
			islevelup = true;
	}
	
	void Update()
	{
		// Runs every frame; an empty name keeps the exp label blank, so nothing shows before
		// SetText.
		if(engkanto.text == string.Empty)
			engkantoExp.text = string.Empty;
		else if(islevelup)
			engkantoExp.text = "LEVEL UP!!";
		else
			engkantoExp.text = Mathf.RoundToInt(tweenVal.Value) + string.Empty;
	}
}
