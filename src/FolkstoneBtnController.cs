/*
 * Drives one shop button that sells a pack of folkstones through in-app purchase. Awake reads the
 * display price and folkstone amount from the product list entry chosen by itemname (index 0, 1 or
 * 2). InitializeFolkstoneBtn fills the card's labels, and PurchaseFolkstones starts a purchase.
 * While enabled, the button listens to the static IAP purchase events, shows the outcome on its
 * label and returns to its idle look one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FolkstoneBtnController : MonoBehaviour
{
    public string itemname;
    public UILabel itemName, itemDesc, inventoryCount, itemCost;
    public UISprite itemSprite;
    public UILabel buttonLabel;
    public UISprite buttonBG;

    private int itemIndex;

    public GameObject playerGoldUi;

    public int folkstone_equivalent;

    public void Awake()
    {
        // An itemname other than the three listed leaves itemCost text and folkstone_equivalent as
        // they were set before, so such a button keeps its earlier values.
        switch(itemname)
        {
            case "Folkstones1":
                itemCost.text = IAP.Manager.inAppProducts[0].FolkstonesPurchaseDisplay;
                folkstone_equivalent = IAP.Manager.inAppProducts[0].FolkstonesValue;
            break;
            case "Folkstones2":
                itemCost.text = IAP.Manager.inAppProducts[1].FolkstonesPurchaseDisplay;
                folkstone_equivalent = IAP.Manager.inAppProducts[1].FolkstonesValue;
            break;
            case "Folkstones3":
                itemCost.text = IAP.Manager.inAppProducts[2].FolkstonesPurchaseDisplay;
                folkstone_equivalent = IAP.Manager.inAppProducts[2].FolkstonesValue;
            break;
        }
    }

    public void InitializeFolkstoneBtn()
    {
        itemSprite.spriteName = "stones";
        itemSprite.MakePixelPerfect();

        Language.Manager.Localize(itemname, itemName, "Ampersand");
        Language.Manager.Localize(itemname + "_desc", itemDesc, "HighTower");

        inventoryCount.text = folkstone_equivalent + " folkstones";

        buttonLabel.text = "BUY NOW";
        buttonLabel.lineWidth = 140;
        buttonLabel.shrinkToFit = true;
    }

    private static Dictionary<string, int> em;
    private static Dictionary<string, int> en;
    
    /// <summary>
    /// Subscribing in OnEnable and unsubscribing in OnDisable keeps disabled buttons off the static
    /// events, but every enabled folkstone button receives each event, not only the one pressed.
    /// </summary>
    private void OnEnable()
    {
        IAP.successfulPurchase  += successfulPurchase;
        IAP.cancelledPurchase   += cancelledPurchase;
        IAP.failedPurchase      += failedPurchase;
        IAP.purchasingProduct   += purchasingProduct;
    }
    
    private void OnDisable()
    {
        IAP.successfulPurchase  -= successfulPurchase;
        IAP.cancelledPurchase   -= cancelledPurchase;
        IAP.failedPurchase      -= failedPurchase;
        IAP.purchasingProduct   -= purchasingProduct;
    }

    void successfulPurchase(string premiumType)
    {
        playerGoldUi.SendMessage("UpdatePlayerGold", SendMessageOptions.DontRequireReceiver);
        
        // Only the pressed button shows "PURCHASING...", so only its label changes here. Other
        // enabled buttons still read "BUY NOW" and keep it.
        if(buttonLabel.text != "BUY NOW")
            buttonLabel.text = "PURCHASE COMPLETED";

        StartCoroutine(ResetButtonLabel());
    }

    void cancelledPurchase()
    {
        if(buttonLabel.text != "BUY NOW")
            buttonLabel.text = "PURCHASE CANCELLED";

        StartCoroutine(ResetButtonLabel());
    }
    
    void failedPurchase()
    {
        if(buttonLabel.text != "BUY NOW")
            buttonLabel.text = "PURCHASE FAILED";

        StartCoroutine(ResetButtonLabel());
    }

    void purchasingProduct()
    {
        // Greys every subscribed button while any product is being bought. ResetButtonLabel
        // restores the white tint.
        buttonBG.color = new Color(.270f, .270f, .270f, 1f);
    }

    public IEnumerator ResetButtonLabel()
    {
        yield return new WaitForSeconds(1f);

        buttonLabel.text = "BUY NOW";
        buttonBG.color = new Color(1f, 1f, 1f, 1f);
    }

    public void PurchaseFolkstones()
    {
        // A purchase already under way blocks a second one. The flag is read from Game.Manager and
        // is not set here.
        if(Game.Manager.ispurchasing) 
            return;

        buttonBG.color = new Color(.270f, .270f, .270f, 1f);
        
        buttonLabel.text = "PURCHASING...";

        switch(itemname)
        {
            case "Folkstones1": IAP.Manager.PurchaseProduct(0); break;
            case "Folkstones2": IAP.Manager.PurchaseProduct(1); break;
            case "Folkstones3": IAP.Manager.PurchaseProduct(2); break;
        }
    }
}
