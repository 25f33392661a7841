/*
 * Checkbox-style in-game shop cell that shows the item as its background sprite and tracks
 * quantity through the controller's updateItemQty event. On click it hands the name, descriptive
 * name and price to the controller. Awake finds the child sprites and the checkbox on this object.
 * Each OnEnable then resets the check mark's visibility to the checkbox's starting state.
 */
using UnityEngine;

public class InGameShopSelection : Identity
{
	public string itemName;
	public string descriptiveName;
	public int itemID;
	public int itemQty;
	public int itemPrice;
	public UILabel itemQtyLabel;
    private UISprite bg;
    private UISprite cb;
    public UICheckbox uiCheckBox;
	public InGameShopController ingameShopController;

    public void Awake()
    {
        base.Awake();
        // Relies on order: the first UISprite found is the background and the second is the check
        // sprite, so fewer than two throws.
        UISprite[] sprites = GetComponentsInChildren<UISprite>();
        bg = sprites[0];
        cb = sprites[1];
        uiCheckBox = MyGO.GetComponent<UICheckbox>();
    }

	public override void RegisterThis ()
	{
		base.RegisterThis();
		
		if(ingameShopController != null)
		{
			ingameShopController.updateItemQty += updateItemQty;
		}
	}
	
	public override void UnregisterThis ()
	{
		base.UnregisterThis();
		
		if(ingameShopController != null)
		{
			ingameShopController.updateItemQty -= updateItemQty;
		}
	}
	
	public void updateItemQty(string name, int qty)
	{
		if(itemName == name)
		{
			itemQty = qty;
			if(itemQtyLabel != null)
			{
				itemQtyLabel.text = itemQty + string.Empty;
			}
		}
	}
	
	public override void OnEnable ()
	{
		base.OnEnable ();

        if (itemName == string.Empty)
        {
            bg.spriteName = "item-border";
		}
		
		else
		{
            bg.spriteName = itemName;
		}

        // Shows or hides the check mark to match startsChecked, so a re-enabled cell returns to
        // its starting state.
        if (uiCheckBox != null)
        {
            if (uiCheckBox.startsChecked)
            {
                uiCheckBox.checkSprite.alpha = 1;
            }
            else
            {
                uiCheckBox.checkSprite.alpha = 0;
            }
        }
	}
	
	public void OnClick()
	{
		if(itemName != string.Empty)
		{
			// Uses the three-argument call, without quantity or limit.
			ingameShopController.SelectedItemPurchase(itemName, descriptiveName, itemPrice);
		}
	}
}
