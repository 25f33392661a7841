/*
 * Shows one shop item, with its sprite, localized name and description, quantity and price, and
 * refreshes these after a purchase.
 */
using UnityEngine;

public class ShopBtnController : MonoBehaviour
{
    public string       itemname        = null;
    public UILabel      itemName        = null;
    public UILabel      itemDesc        = null;
    public UILabel      itemCount       = null;
    public UILabel      inventoryCount  = null;
    public UILabel      itemCost        = null;
    public UISprite     itemSprite      = null;
    private int         itemIndex       = 0;

    public GameObject   playerGoldUi    = null;

    public void InitializeShopBtn ()
    {
        // PurchaseItem reuses the index found here, so InitializeShopBtn must run first; until
        // then itemIndex is 0.
        itemIndex = Item.Manager.ItemInfo(itemname);
        itemSprite.spriteName = itemname;
        Language.Manager.Localize(itemname, itemName, "Ampersand");
        int mID = Monster.Manager.MonsterInfo("ItemCaster");
        Language.Manager.Localize(itemname + "_desc", itemDesc, "HighTower");
        itemCount.text = Item.Manager.itemSheet[itemIndex].itemQty + string.Empty;
        inventoryCount.text = Item.Manager.itemSheet[itemIndex].itemQty + " left in storage";
        itemCost.text = Item.Manager.itemSheet[itemIndex].itemPrice + string.Empty;
    }

    public void PurchaseItem ()
    {
        Item.Manager.PurchaseItem(itemname);
        // After the purchase, the labels are read again from the same sheet entry. The gold
        // display is then told to update, with no error if it has no UpdatePlayerGold receiver.
        itemCount.text = Item.Manager.itemSheet[itemIndex].itemQty + string.Empty;
        inventoryCount.text = Item.Manager.itemSheet[itemIndex].itemQty + " left in storage";
        itemCost.text = Item.Manager.itemSheet[itemIndex].itemPrice + string.Empty;
        playerGoldUi.SendMessage("UpdatePlayerGold",SendMessageOptions.DontRequireReceiver);
    }
    
    public void PurchaseFolkstones (int id)
    {
    }
}
