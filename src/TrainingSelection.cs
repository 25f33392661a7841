/*
 * Represents one monster slot on the training screen. The slot shows a locked box when it has no
 * monster and the monster's box otherwise. It asks the controller to show that monster's stats
 * when it starts checked or is clicked, but only if the monster has a player-given name.
 */
using UnityEngine;

public class TrainingSelection : Identity
{
	public int monsterID;
	public string monsterName;
	public string playerGivenName;
	public UILabel levelLabel;
	private UISprite bg;
	private UISprite cb;
	
	public UICheckbox uiCheckBox;

	public TrainingController tc;
	
	public void Awake()
	{
		base.Awake();
		
		// The first two child UISprites are taken as background and frame, so at least two must
		// exist.
		UISprite[] spriteArray = GetComponentsInChildren<UISprite>();
		bg = spriteArray[0];
		cb = spriteArray[1];
		
		uiCheckBox = MyGO.GetComponent<UICheckbox>();
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
		
		EnableSelection();
	}
	
	public void EnableSelection()
	{
		if(monsterName == string.Empty)
		{
			bg.spriteName = "box-m-locked";
			cb.spriteName = "box-m-locked";
		}
		else
		{
			// Box sprites are named from the monster; for example, monster "x" gives "box-x".
			bg.spriteName = "box-"+monsterName;
			cb.spriteName = "box-l-whiteframe";
		}
		
		if(uiCheckBox != null) 
		{
			// A slot that starts checked also fills the status panel at once, provided the monster
			// is named.
			if(uiCheckBox.startsChecked) {
				uiCheckBox.checkSprite.alpha = 1;
				if(playerGivenName != string.Empty) {
					tc.DisplayStatusContent(monsterID);
				}
			}
			else
				uiCheckBox.checkSprite.alpha = 0;
		}
	}
	
	public void OnClick()
	{
		if(playerGivenName != string.Empty) {

			tc.DisplayStatusContent(monsterID);
		}
	}
}
