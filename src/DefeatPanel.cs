/// <summary>
/// Shows and hides the defeat panel with one tween. selectionLock makes any call to TweenDefeat or
/// UnTweenDefeat do nothing until the tween's finish callback clears the lock. Showing the panel
/// fills in the revive cost. Hiding it ends in ResumeGame, which passes the turn on if the enemy
/// holds it.
/// </summary>
public class DefeatPanel : UnityEngine.MonoBehaviour 
{	
	public UITweener defeatTweener;
	private bool selectionLock;
	private float tweenDuration = 0.4f;
	
	public UILabel reviveCost;
	
	public void TweenDefeat()
	{
		if (selectionLock)
			return;
		
		selectionLock = true;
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
		// With too little gold nothing changes, and the panel stays up.
		if(Game.Manager.PlayerGold < DeathMonitorController.Instance.ReviveCost)
			return;
		
		// Time.timeScale is set back to 1 before the players are set up again and the panel is
		// hidden.
		UnityEngine.Time.timeScale = 1.0f;
		Game.Manager.PlayerGold -= DeathMonitorController.Instance.ReviveCost;
		CombatSetup.Manager.InitializePlayers();
		
		UnTweenDefeat();
		DeathMonitorController.Instance.EngkantosRevived();
	}
	
	public void ResumeGame()
	{
		selectionLock = false;
        if(Combat.Manager.currentTurn == Affiliation.enemy)
		    Combat.Manager.ChangeTurn();
	}
}
