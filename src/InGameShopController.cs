/*
 * Builds and runs the in-game shop. When registered, it lays out one pooled card per shop-type
 * item in a horizontal row, and it releases those cards when unregistered. Cards call back
 * SelectedItemPurchase, which fills the detail panel and tweens it in. ContinueItemPurchase then
 * buys the chosen item if the player's gold covers its price, and refreshes the stock label, the
 * gold label and the item loader roster. Listeners learn of stock changes through updateItemQty
 * and of purchases through itemPurchased.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameShopController : Identity
{
    public delegate void UpdateItemQty(string name, int qty);
    public event UpdateItemQty updateItemQty;
    public delegate void ItemPurchased();
    public event ItemPurchased itemPurchased;

    public Transform rosterParent;
    public UILabel playerGold, itemNameLabel, descNameLabel, itemPriceLabel;
    public GameObject purchaseItem;
    public ItemLoaderController ilc;

    private string itemName;
    private int itemPrice;

    private List<GameObject> roster = new List<GameObject>();

    public UILabel itemQty;

    public UISprite itemIcon;
    public TweenPosition itemTpos;
    public TweenScale itemTscale;

    public override void RegisterThis()
    {
        PopulateRoster();
    }

    public override void UnregisterThis()
    {
        ReleaseRoster();
    }

    public List<GameObject> GetItemRoster() {
        return roster;
    }

    public void PopulateRoster()
    {
        playerGold.text = "" + Game.Manager.PlayerGold;
        // Cards start at x = -170 and step 210 apart: the first sits at -170, the second at 40 and
        // the third at 250.
        float offset = -170;

        roster = new List<GameObject>();
        for(int i = 0; i < Item.Manager.itemSheet.Count; i++)
        {
            // Every shop-type entry gets a card, wherever it stands in the sheet.
            if(roster.Count < Item.Manager.itemSheet.Count 
               && Item.Manager.itemSheet[i].itemType == ItemType.shop)
            {
                roster.Add(Resource.Manager.RequestObject("inshop_item_info", rosterParent, string.Empty, true));

                roster[roster.Count-1].transform.localPosition = new Vector3(offset, 0, -1);
                roster[roster.Count-1].transform.localRotation = Quaternion.identity;
                roster[roster.Count-1].transform.localScale = new Vector3(1, 1, 1);
                
                InGameShopItemSelection itemInfo = roster[roster.Count-1].GetComponent<InGameShopItemSelection>();
                UICheckbox uic = itemInfo.GetComponent<UICheckbox>();

                itemInfo.itemID = Item.Manager.itemSheet[i].itemID;
                itemInfo.itemName = Item.Manager.itemSheet[i].itemName;
                itemInfo.descriptiveName = Item.Manager.itemSheet[i].descriptiveName;
                itemInfo.itemQty = Item.Manager.itemSheet[i].itemQty;
                itemInfo.itemLim = Item.Manager.itemSheet[i].itemLimit;
                itemInfo.itemPrice = Item.Manager.itemSheet[i].itemPrice;

                itemInfo.name = "inshop_item_info";
                itemInfo.ingameShopController = this;

                // OnEnable is called by hand once the fields are filled, and listeners are then
                // told the card's starting stock.
                itemInfo.OnEnable();
                if(updateItemQty != null) updateItemQty(itemInfo.itemName, itemInfo.itemQty);

                offset += 210;
            }
        }
    }

    public void ReleaseRoster()
    {
        if(roster.Count > 0)
        {
            for(int i = 0; i < roster.Count; i++)
            {
                if(Resource.Manager != null)
                    Resource.Manager.ReleaseObject(roster[i]);
            }
        }
    }

    /// <summary>
    /// The three-argument overload only stores the chosen item and shows the confirm panel. The
    /// five-argument one also shows the icon, localized text and stock, and tweens the panel in.
    /// </summary>
    public void SelectedItemPurchase(string name, string dName, int price)
    {
        itemName    = name;
        itemPrice   = price;

        descNameLabel.text  = dName + "?";
        itemPriceLabel.text = price + "";
        purchaseItem.SetActive(true);
    }

    public void SelectedItemPurchase(string name, string dName, int price, int qty, int lim)
    {
        itemName    = name;
        itemIcon.spriteName = name;
        itemPrice   = price;

        Language.Manager.Localize(itemName, itemNameLabel, "Charlemagne");
        Language.Manager.Localize(itemName + "_desc", descNameLabel, "Futuram");

        itemPriceLabel.text = price + "";
        itemQty.text = "ITEM IN STOCK: " + qty + "/" + lim;
        
        itemTpos.Play(true);
        itemTscale.Play(true);
    }

    public void ContinueItemPurchase()
    {
        // The price is checked here. PurchaseItem returns the new stock in qty[0] and the limit in
        // qty[1]. When qty[0] is 0, no event fires and no label changes.
        if(Game.Manager.PlayerGold >= itemPrice)
        {
            int[] qty = Item.Manager.PurchaseItem(itemName);
            if(qty[0] != 0)
            {
                if(updateItemQty != null) updateItemQty(itemName, qty[0]);
                if(itemPurchased != null) itemPurchased();
                itemQty.text = "ITEM IN STOCK: " + qty[0] + "/" + qty[1];
                playerGold.text = "" + Game.Manager.PlayerGold;
                
                // The item loader roster is rebuilt so that it shows the new stock.
                ilc.ReleaseItemRoster();
                ilc.PopulateItemRoster();
            }
        }
    }

    public void CancelItemPurchase()
    {
        // Plays both tweens backwards to hide the detail panel. The selected item and price stay
        // stored.
        itemTpos.Play(false);
        itemTscale.Play(false);
    }
}
