/*
 * Shows one shop item's icon, localized name and description, price and stock, then plays the show
 * tweens. Cancelling plays them backwards.
 */
using UnityEngine;

public class PurchaseItemInfo : Identity
{
	public UILabel itemNameLabel;
	public UILabel descNameLabel;
	public UILabel itemPriceLabel;
	public UILabel itemQty;
	
	public UISprite itemIcon;
	
	public TweenPosition itemTpos;
	public TweenScale itemTscale;
	
	public void SelectedItemPurchase(string name, string dName, int price, int qty, int lim)
	{
		itemIcon.spriteName = name;
		Language.Manager.Localize(name, itemNameLabel,"Charlemagne");
		Language.Manager.Localize(name+"_desc", descNameLabel, "Futuram");
		itemPriceLabel.text = price+string.Empty;
		// Stock is shown as owned over limit; for example, qty 3 and lim 5 give "ITEM IN STOCK:
		// 3/5".
		itemQty.text = "ITEM IN STOCK: "+qty+"/"+lim;
		
		itemTpos.Play(true);
		itemTscale.Play(true);
	}

	public void CancelItemPurchase()
	{
		itemTpos.Play(false);
		itemTscale.Play(false);
	}
}
