/*
 * Shop entry for an engkanto item that shows its icon, name and price and keeps quantity and limit
 * in step with the shop controller's updateItemQty event. A click is forwarded to the controller's
 * purchase handler. An empty itemName marks an unused slot: the icon is blank, the labels are
 * empty and clicks do nothing.
 */
using UnityEngine;

public class EngkantoItemSelection : Identity {
	public string itemName;
	public string descriptiveName;
	public int itemID;
	public int itemQty;
	public int itemLim;
	public int itemPrice;
	public UILabel itemNameLabel;
	public UILabel itemQtyLabel;
	public UISprite itemIcon;
	public UILabel itemPriceLabel;
	public ShopController shopController;
	
	public override void RegisterThis ()
	{
		base.RegisterThis();
		
		if(shopController != null)
		{
			shopController.updateItemQty += updateItemQty;
		}
	}
	
	public override void UnregisterThis ()
	{
		base.UnregisterThis();
		
		if(shopController != null)
		{
			shopController.updateItemQty -= updateItemQty;
		}
	}
	
	public void updateItemQty(string name, int qty, int lim)
	{
		// Updates are matched by item name, so every entry hears each update and only the one with
		// that name changes.
		if(itemName == name)
		{
			itemQty = qty;
			itemLim = lim;
			
			if(itemQtyLabel != null)
			{
				// Appending string.Empty turns the number into its text.
				itemQtyLabel.text = itemQty + string.Empty;
			}
		}
	}
	
	public override void OnEnable ()
	{
		base.OnEnable ();
		
		if(itemName == string.Empty)
		{
			itemIcon.spriteName = "blank";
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
	
	public void OpenEngkantoInfo()
	{
		if(itemName != string.Empty)
		{
			// Passes the price and the current quantity but not the limit.
			shopController.SelectedEngkantoPurchase(itemName, descriptiveName, itemPrice, itemQty);
		}
	}
}
