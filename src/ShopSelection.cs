/*
 * Represents one shop slot drawn with a background and check sprite. It syncs its quantity from
 * the controller's updateItemQty event and sends its item to the controller when clicked. Awake
 * must run before OnEnable, because OnEnable uses the cached background sprite.
 */
using UnityEngine;

public class ShopSelection : Identity
{
	public string itemName;
	public string descriptiveName;
	public int itemID;
	public int itemQty;
	public int itemLim;
	public int itemPrice;
	private UISprite bg;
	private UISprite cb;

	public UILabel itemQtyLabel;
	
	public UICheckbox uiCheckBox;

	public ShopController shopController;
	
	public void Awake()
	{
		base.Awake();
		
		// The first two UISprites found among the children are taken as background and check
		// sprite, so the slot needs at least two in that order.
		UISprite[] spriteArray = GetComponentsInChildren<UISprite>();
		bg = spriteArray[0];
		cb = spriteArray[1];
		
		uiCheckBox = MyGO.GetComponent<UICheckbox>();
	}
	
	public override void RegisterThis() {
		base.RegisterThis();
		if(shopController != null) shopController.updateItemQty += updateItemQty;
	}
	
	public override void UnregisterThis() {
		base.UnregisterThis();
		if(shopController != null) shopController.updateItemQty -= updateItemQty;
	}
	
	/// <summary>
	/// Only updates for this slot's item name change its stored quantity, limit and label.
	/// </summary>
	public void updateItemQty(string name, int qty, int lim)
	{
		if(itemName == name) {
			itemQty = qty;
			itemLim = lim;
			if(itemQtyLabel != null) {
				itemQtyLabel.text = itemQty+string.Empty;
			}
		}
	}

	public override void OnEnable()
	{
		base.OnEnable();
		
		// An empty slot shows the border sprite; a filled slot shows its item's sprite.
		if(itemName == string.Empty)
		{
			bg.spriteName = "item-border";
		}
		else
		{
			bg.spriteName = itemName;
		}
		
		// The check sprite is shown fully or hidden from startsChecked, so the selection mark is
		// right each time the slot is re-enabled.
		if(uiCheckBox != null) 
		{
			if(uiCheckBox.startsChecked)
				uiCheckBox.checkSprite.alpha = 1;
			else
				uiCheckBox.checkSprite.alpha = 0;
		}
	}

	/// <summary>
	/// Clicks on empty slots do nothing. This call passes only name, descriptive name and price.
	/// </summary>
	public void OnClick()
	{
		if(itemName != string.Empty)
			shopController.SelectedItemPurchase(itemName, descriptiveName, itemPrice);
	}
}
