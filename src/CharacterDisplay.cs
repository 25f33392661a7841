/*
 * Party slot that shows a picked monster's sprite under its stored name and lets the player clear
 * it by clicking. chosenMonster takes a slot index and compares it with id, so the same pick can
 * be passed to several slots. The matching slot takes the name, and non-guest picks for other
 * slots make this one unclickable. Once a slot holds a guest, later non-guest picks leave it
 * alone.
 */
using UnityEngine;

public class CharacterDisplay : Identity {
	
	public int id;
	public string storedName;
	public bool isClickable;
	public UISprite imageSprite;
	public bool guestEngkanto;
	
	public void Awake()
	{
		base.Awake();
	}
	
	public override void RegisterThis ()
	{
		base.RegisterThis();
	}
	
	public override void UnregisterThis ()
	{
		base.UnregisterThis();
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
		
		// When the mission manager is ready, enabling resets the slot to blank, empty and
		// unclickable.
		if(Mission.Manager.isReady)
		{			
			imageSprite.spriteName = "blank";
			isClickable = false;
			storedName = string.Empty;
		}
	}
	
	public void chosenMonster(string name, int i, bool isGuest)
	{
		// Only the picked slot takes the name, and a slot that holds a guest takes only a guest.
		if(i == id && (isGuest || !guestEngkanto))
			storedName = (string)Monster.Manager.GetMonsterInfo(name, MonsterInfoType.name);

		// A guest pick locks the matching slot: its sprite is shown but it is not clickable, and
		// guestEngkanto becomes true so later non-guest picks skip it.
		if(isGuest)
		{
			if(i == id)
			{
				imageSprite.spriteName = storedName;
				isClickable = false;
				guestEngkanto = isGuest;
				return;
			}
		}

		else
		{
			if(!guestEngkanto)
			{
				if(i == id)
				{
					if(storedName == string.Empty)
					{
						imageSprite.spriteName = "blank";
						isClickable = false;
					}
							
					else
					{
						imageSprite.spriteName = storedName;
						isClickable = true;
					}
				}
				
				else
				{
					// A non-guest pick for another slot makes this one unclickable, even if it
					// still holds a name.
					isClickable = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Only filled non-guest slots are clickable, so guest and blank slots ignore clicks.
	/// </summary>
	public void OnClick()
	{
		if(isClickable)
		{
			imageSprite.spriteName = "blank";
			storedName = string.Empty;
			isClickable = false;
		}
	}
}
