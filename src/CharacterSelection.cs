/*
 * Monster selection box that shows a locked sprite when it has no monster name and a name-based
 * sprite otherwise. It also shows the death monitor's revive text for its monster. reviveTimer is
 * subscribed on register and unsubscribed on unregister, each only if the monitor instance exists.
 */
using UnityEngine;

public class CharacterSelection : Identity {
	public int monsterID;
	public string monsterName;
	public string playerGivenName;
	public UILabel uiLabel;
	private bool isReviving;
	
	public override void OnEnable()
	{
		base.OnEnable();
		
		if(monsterName == string.Empty)
		{
            MySprite.spriteName = "box-m-locked";
		}
		
		else
		{
            MySprite.spriteName = "box-2-" + monsterName;
		}

		MySprite.MakePixelPerfect();

		// Every enable clears this monster's label and sets the reviving flag to false.
		reviveTimer(monsterID, string.Empty, false);
	}
	
	public override void RegisterThis ()
	{
		base.RegisterThis();
		
		if(DeathMonitorController.Instance != null)
		{
			DeathMonitorController.Instance.reviveTimer += reviveTimer;
		}
	}
	
	public override void UnregisterThis ()
	{
		base.UnregisterThis();
		
		if(DeathMonitorController.Instance != null)
		{
			DeathMonitorController.Instance.reviveTimer -= reviveTimer;
		}
	}
	
	public void OnClick()
	{
	}
	
	public void reviveTimer(int id, string str, bool boo)
	{
		// Events for other monster ids are ignored.
		if(monsterID == id)
		{
			isReviving = boo;
			
			if(uiLabel != null)
			{
				uiLabel.text = str;
			}
		}
	}
}
