/*
 * Tweens the story selection page in and out, locking input while a tween plays. When the forward
 * tween ends, arcs up to the saved progress are unlocked. A selected arc then loads its story
 * region.
 */
using UnityEngine;

public class StorySelectionsController : AddMenuController {
	
	public UITweener settingsTweener;
	private bool selectionLock;
	public ArcSelection[] arcSel;
	private float tweenDuration = 0.4f;
	
	public override void MenuPageNotMatch()
	{
	}
	
	public override void MenuPageMatch()
	{
		base.MenuPageMatch();
		TweenStory();
	}
	
	public void TweenStory()
	{
		if(selectionLock)
			return;
		
		selectionLock = true;
		settingsTweener.eventReceiver = gameObject;
		settingsTweener.callWhenFinished = "UnlockSelections";
		settingsTweener.duration = tweenDuration;
		settingsTweener.Play(true);
	}
	
	public void UnTweenStory()
	{
		if(selectionLock)
			return;
		
		selectionLock = true;
		settingsTweener.eventReceiver = gameObject;
		settingsTweener.callWhenFinished = "BackToMain";
		settingsTweener.duration = tweenDuration;
		settingsTweener.Play(false);
	}
	
	public void BackToMain()
	{
		selectionLock = false;
		Menu.Manager.ChangePage(1);
	}
	
	public void UnlockSelections()
	{
		selectionLock = false;
		int arcProgress = SecurePrefs.GetInt("ArcProgress");
		
		for(int i = 0; i<arcSel.Length; i++)
		{
			// Arcs with index up to ArcProgress unlock, so a progress of 1 unlocks arcs 0 and 1.
			if(i <= arcProgress)
				arcSel[i].isUnlocked = true;
			else
				arcSel[i].isUnlocked = false;
			
			// OnEnable is sent so each arc refreshes with its new unlocked state.
			arcSel[i].SendMessage("OnEnable", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void ArcSelected(int index)
	{
		// Selections are ignored while a tween is still running.
		if(selectionLock)
			return;
		
		Menu.Manager.LoadStoryRegion(index);
	}
}
