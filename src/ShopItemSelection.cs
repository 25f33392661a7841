/*
 * Represents one shop grid slot. It displays its item and keeps its quantity in sync through the
 * controller's updateItemQty event. When clicked, it opens the item's info through the controller.
 */
using UnityEngine;

public class ShopItemSelection : Identity
{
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
	
	/// <summary>
	/// The handler is attached only when a controller is assigned. Unregistering detaches it again
	/// so inactive slots stop receiving updates.
	/// </summary>
	public override void RegisterThis() {
		base.RegisterThis();
		if(shopController != null) shopController.updateItemQty += updateItemQty;
	}
	
	public override void UnregisterThis() {
		base.UnregisterThis();
		if(shopController != null) shopController.updateItemQty -= updateItemQty;
	}
	
	/// <summary>
	/// Every slot receives every update and keeps only those whose name matches its own item.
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

		// An empty itemName marks an empty slot, which shows a bare border and blank labels.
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
		itemIcon.MakePixelPerfect();
	}

	/// <summary>
	/// Empty slots ignore clicks. Filled ones pass their current quantity and limit to the
	/// controller.
	/// </summary>
	public void OpenItemInfo()
	{
		if(itemName != string.Empty)
			shopController.SelectedItemPurchase(itemName, descriptiveName, itemPrice, itemQty, itemLim);
	}
}
