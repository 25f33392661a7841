/*
 * In-game shop entry that shows an item's icon, name and price and updates its quantity when the
 * in-game shop controller raises updateItemQty for its name. A click sends the name, price,
 * quantity and limit to the controller's purchase handler. An empty itemName marks an unused slot
 * with the border sprite and empty labels, and its clicks do nothing.
 */
using UnityEngine;

public class InGameShopItemSelection : Identity
{
	public string itemName;
	public string descriptiveName;
	public int itemID;
	public int itemQty;
	public int itemPrice;
	/// <summary>
	/// Set from outside; updateItemQty changes only the quantity.
	/// </summary>
	public int itemLim;
	public UILabel itemNameLabel;
	public UILabel itemQtyLabel;
	public UISprite itemIcon;
	public UILabel itemPriceLabel;
	public InGameShopController ingameShopController;
	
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
		// Every entry hears each update, and only the entry with the matching name changes.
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
		
		if(itemName == string.Empty)
		{
			itemIcon.spriteName = "item-border";
			itemNameLabel.text = string.Empty;
			itemPriceLabel.text = string.Empty;
		}
		
		else
		{
			itemIcon.spriteName = itemName;
			itemNameLabel.text = descriptiveName;
			itemPriceLabel.text = itemPrice + string.Empty;
		}
		
		
		// Resizes the icon to the chosen sprite's native size after either branch.
		itemIcon.MakePixelPerfect();
	}
	
	public void OpenInfo()
	{
		if(itemName != string.Empty)
		{
			ingameShopController.SelectedItemPurchase(itemName, descriptiveName, itemPrice, itemQty, itemLim);
		}
	}
}
