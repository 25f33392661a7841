/*
 * Party slot button that mirrors the battle selection controller. While enabled, it listens for
 * setPartyMember and shows the engkanto chosen for its buttonId. A click on a filled non-guest
 * slot asks the controller to unselect that engkanto and puts the slot back to the box sprite.
 */
using UnityEngine;

public class EngkantoPartyBtn : MonoBehaviour {

	public UISprite engkantoSprite;
	public int engkantoLevel;
	public bool isGuest;
	public int buttonId;
	public BattleSelectionController battleSelectController;
    /// <summary>
    /// Null means the slot has nothing to remove; it is cleared on disable.
    /// </summary>
    private BattleSelectBtnController currentEngkanto;

	public void SetEngkanto(string name, bool boo)
	{
		engkantoSprite.spriteName = name;

		engkantoSprite.MakePixelPerfect();
		// When true, clicks never clear this slot.
		isGuest = boo;
	}

	public void OnEnable()
	{
		battleSelectController.setPartyMember += setPartyMember;
	}

	public void OnDisable()
	{
		battleSelectController.setPartyMember -= setPartyMember;
        currentEngkanto = null;
	}

	public void setPartyMember(BattleSelectBtnController selectedEngkanto, int index)
	{
		if(buttonId == index)
		{
		    // The sprite name is taken from the selected button object's name.
		    engkantoSprite.spriteName = selectedEngkanto.name;

			engkantoSprite.MakePixelPerfect();
            currentEngkanto = selectedEngkanto;
		}
	}

	public void OnClick()
	{
		if(!isGuest && currentEngkanto != null)
		{
			battleSelectController.UnSelectEngkanto(currentEngkanto, buttonId);
			currentEngkanto = null;
			engkantoSprite.spriteName = "box";
			engkantoSprite.MakePixelPerfect();
		}

	}
}
