/*
 * Runs the shop menu page. The page tweens in and out, and a lock blocks new tweens until the
 * current one finishes. PopulateRoster builds a row of entries from Item.Manager.itemSheet,
 * filtered by the chosen tab's item type. Selecting an entry stores its name and price. The
 * Continue methods then buy through Item.Manager, refresh the gold label, and either notify
 * quantity listeners or add a captured engkanto to the collection.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopController : AddMenuController {

	public Transform[] positions;
	public UITweener shopTweener;
	private float speed = 0.1f;
	/// <summary>
	/// Set while a shop tween plays. TweenShop and UnTweenShop return early while it is set, and
	/// the tween's finish callback clears it.
	/// </summary>
	private bool selectionLock;
	private float tweenDuration = 0.4f;
	
	public Transform rosterParent;
	/// <summary>
	/// Entries requested from Resource.Manager for the listing currently shown; ReleaseRoster hands
	/// them back.
	/// </summary>
	private List<GameObject> roster = new List<GameObject>();
	public GameObject[] tweenTargets;
	
	public UILabel playerGold;
	public PurchaseItemInfo itemInfo;
	public PurchaseEngkantoInfo engkantoInfo;
	
	private string itemName;
	private int itemPrice;
	
	/// <summary>
	/// Raised with an item's name, owned quantity and limit. This happens as each listing entry is
	/// built and after a purchase whose result has a nonzero first value.
	/// </summary>
	public delegate void UpdateItemQty(string name, int qty, int lim);
    public event UpdateItemQty updateItemQty;
	
	public override void MenuPageNotMatch()
	{
	}
	
	/// <summary>
	/// Refreshes the gold label before the page tweens in.
	/// </summary>
	public override void MenuPageMatch()
	{
		base.MenuPageMatch();
		
		UpdatePlayerGold();
		
		TweenShop();
	}
	
	public void TweenShop()
	{
		if(selectionLock)
			return;
		
		selectionLock = true;
		shopTweener.eventReceiver = gameObject;
		// The tweener calls the method named by this string on eventReceiver when it finishes.
		// Renaming ClearSelectionLock breaks that link and leaves the lock set.
		shopTweener.callWhenFinished = "ClearSelectionLock";
		shopTweener.duration = tweenDuration;
		shopTweener.Play(true);
	}
	
	public void UnTweenShop()
	{
		if(selectionLock)
			return;
		
		selectionLock = true;
		shopTweener.eventReceiver = gameObject;
		// Playing in reverse ends in BackToMain, which clears the lock and changes to menu page 1.
		shopTweener.callWhenFinished = "BackToMain";
		shopTweener.duration = tweenDuration;
		shopTweener.Play(false);
	}
	
	/// <summary>
	/// Finish callback of the forward tween. It unlocks selection and broadcasts to this object and
	/// its children; with DontRequireReceiver, children lacking those methods are skipped.
	/// </summary>
	public void ClearSelectionLock()
	{
		selectionLock = false;
		
		//SHOP NOTIFICATIONS
		BroadcastMessage("InitializeShopBtn", SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("InitializeFolkstoneBtn", SendMessageOptions.DontRequireReceiver);
	}
	
	private void BackToMain()
	{
		selectionLock = false;
		Menu.Manager.ChangePage(1);
	}
		
	public void UpdatePlayerGold()
	{
		// Concatenating with string.Empty gives the gold amount's text form.
		playerGold.text = Game.Manager.PlayerGold + string.Empty;
	}
	
	public void ChangeShopMenu(int i)
	{
	}
	
	/// <summary>
	/// Index 0 lists engkanto, 1 items and 2 equipment; other values build nothing. Every itemSheet
	/// row is offered to one Populate method, which returns the x offset for the next entry. For
	/// example, three matching rows land at x -170, 40 and 250.
	/// </summary>
	public void PopulateRoster (int index)
	{
		playerGold.text = Game.Manager.PlayerGold + string.Empty;
		
		float offsetX = -170;
		roster = new List<GameObject>();
		for(int i = 0; i<Item.Manager.itemSheet.Count; i++)
		{
			if(roster.Count < Item.Manager.itemSheet.Count)
			{
				switch(index)
				{
					case 0:
						offsetX = PopulateEngkantoShop(offsetX, i);
					break;
					
					case 1:
						offsetX = PopulateItemShop(offsetX, i);
					break;
					
					case 2:
						offsetX = PopulateEquipmentShop(offsetX, i);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// A row becomes an entry only when its type is engkanto. The entry is placed at the given x
	/// with z -10, rotation reset and unit scale, then filled with the row's id, names, quantity,
	/// limit and price, and linked back to this controller.
	/// </summary>
	public float PopulateEngkantoShop(float increment_offsetX, int i)
	{
		if(Item.Manager.itemSheet[i].itemType == ItemType.engkanto)
		{
			roster.Add(Resource.Manager.RequestObject("engkanto_item_info", rosterParent, string.Empty, true));
			roster[roster.Count-1].transform.localPosition = new Vector3(increment_offsetX, 0f, -10);
			roster[roster.Count-1].transform.localRotation = Quaternion.identity;
			roster[roster.Count-1].transform.localScale = new Vector3(1f,1f,1f);
			
			EngkantoItemSelection es = roster[roster.Count-1].GetComponent<EngkantoItemSelection>();
			UICheckbox check = es.GetComponent<UICheckbox>();
			
			es.itemID = Item.Manager.itemSheet[i].itemID;
			es.itemName = Item.Manager.itemSheet[i].itemName;
			es.descriptiveName = Item.Manager.itemSheet[i].descriptiveName;
			es.itemQty = Item.Manager.itemSheet[i].itemQty;
			es.itemLim = Item.Manager.itemSheet[i].itemLimit;
			es.itemPrice = Item.Manager.itemSheet[i].itemPrice;
			es.name = "engkanto_item_info";
			es.shopController = this;

			// OnEnable is called by hand after the fields are filled, so it runs with the values
			// set above.
			es.OnEnable();
			
			if(updateItemQty != null)
				updateItemQty(es.itemName, es.itemQty, es.itemLim);
			
			// Each added entry moves the next one 210 units right; a skipped row leaves the offset
			// unchanged.
			increment_offsetX += 210;
		}
		return increment_offsetX;
	}
	
	/// <summary>
	/// Works like the engkanto path for item rows, using the shop_item_info prefab and its
	/// ShopItemSelection component.
	/// </summary>
	public float PopulateItemShop(float increment_offsetX, int i)
	{
		if(Item.Manager.itemSheet[i].itemType == ItemType.item)
		{
			roster.Add(Resource.Manager.RequestObject("shop_item_info", rosterParent, string.Empty, true));
			roster[roster.Count-1].transform.localPosition = new Vector3(increment_offsetX, 0f, -10);
			roster[roster.Count-1].transform.localRotation = Quaternion.identity;
			roster[roster.Count-1].transform.localScale = new Vector3(1f,1f,1f);
			
			ShopItemSelection es = roster[roster.Count-1].GetComponent<ShopItemSelection>();
			UICheckbox check = es.GetComponent<UICheckbox>();
			es.itemID = Item.Manager.itemSheet[i].itemID;
			es.itemName = Item.Manager.itemSheet[i].itemName;
			es.descriptiveName = Item.Manager.itemSheet[i].descriptiveName;
			es.itemQty = Item.Manager.itemSheet[i].itemQty;
			es.itemLim = Item.Manager.itemSheet[i].itemLimit;
			es.itemPrice = Item.Manager.itemSheet[i].itemPrice;
			es.name = "shop_item_info";
			es.shopController = this;

			es.OnEnable();
			
			if(updateItemQty != null)
				updateItemQty(es.itemName, es.itemQty, es.itemLim);
			
			increment_offsetX += 210;
		}
		return increment_offsetX;
	}
	
	/// <summary>
	/// Equipment rows use the same prefab and component as items; only the type filter differs.
	/// </summary>
	public float PopulateEquipmentShop(float increment_offsetX, int i)
	{
		if(Item.Manager.itemSheet[i].itemType == ItemType.equipment)
		{
			roster.Add(Resource.Manager.RequestObject("shop_item_info", rosterParent, string.Empty, true));
			roster[roster.Count-1].transform.localPosition = new Vector3(increment_offsetX, 0f, -10);
			roster[roster.Count-1].transform.localRotation = Quaternion.identity;
			roster[roster.Count-1].transform.localScale = new Vector3(1f,1f,1f);
			
			ShopItemSelection es = roster[roster.Count-1].GetComponent<ShopItemSelection>();
			UICheckbox check = es.GetComponent<UICheckbox>();
			es.itemID = Item.Manager.itemSheet[i].itemID;
			es.itemName = Item.Manager.itemSheet[i].itemName;
			es.descriptiveName = Item.Manager.itemSheet[i].descriptiveName;
			es.itemQty = Item.Manager.itemSheet[i].itemQty;
			es.itemLim = Item.Manager.itemSheet[i].itemLimit;
			es.itemPrice = Item.Manager.itemSheet[i].itemPrice;
			es.name = "shop_item_info";
			es.shopController = this;

			es.OnEnable();
			
			if(updateItemQty != null)
				updateItemQty(es.itemName, es.itemQty, es.itemLim);
			
			increment_offsetX += 210;
		}
		return increment_offsetX;
	}
	
	/// <summary>
	/// Hands each entry back only while Resource.Manager exists.
	/// </summary>
	public void ReleaseRoster()
	{
		if(roster.Count > 0)
		{
			for(int i = 0; i<roster.Count; i++)
			{
				if(Resource.Manager != null)
					Resource.Manager.ReleaseObject(roster[i]);
			}
		}
	}
	
	/// <summary>
	/// Stores the name and price that a later Continue purchase uses.
	/// </summary>
	public void SelectedItemPurchase(string name, string dName, int price)
	{
		itemName = name;
		itemPrice = price;
	}
	
	/// <summary>
	/// Also passes the selection, with its quantity and limit, to the item info panel.
	/// </summary>
	public void SelectedItemPurchase(string name, string dName, int price, int qty, int lim)
	{
		itemName = name;
		itemPrice = price;
		itemInfo.SelectedItemPurchase(name, dName, price, qty, lim);
	}
	
	/// <summary>
	/// Also passes the selection to the engkanto info panel.
	/// </summary>
	public void SelectedEngkantoPurchase(string name, string dName, int price, int qty)
	{
		itemName = name;
		itemPrice = price;
		engkantoInfo.SelectedEngkantoPurchase(name, dName, price, qty);
	}
	
	/// <summary>
	/// Proceeds only if gold covers the stored price; with 100 gold and a price of 120 nothing
	/// happens. A nonzero first value from PurchaseItem is sent to listeners as the new quantity,
	/// with the second value as the limit. Then the gold label is refreshed and equipment is
	/// checked for that name.
	/// </summary>
	public void ContinueItemPurchase()
	{
		if(Game.Manager.PlayerGold >= itemPrice)
		{
			int[] invt = Item.Manager.PurchaseItem(itemName);
						
			if(invt[0] != 0)
			{
				if(updateItemQty != null)
					updateItemQty(itemName, invt[0], invt[1]);

				playerGold.text = Game.Manager.PlayerGold + string.Empty;

				Item.Manager.VerifyEquipment(itemName);
			}
		}
	}
	
	/// <summary>
	/// Uses the same gold check. On a nonzero first value, the bought name is captured into the
	/// monster collection instead of raising updateItemQty.
	/// </summary>
	public void ContinueEngkantoPurchase()
	{
		if(Game.Manager.PlayerGold >= itemPrice)
		{
			int[] invt = Item.Manager.PurchaseItem(itemName);
			
			if(invt[0] != 0)
			{
				playerGold.text = Game.Manager.PlayerGold + string.Empty;
				MonsterCollection.Manager.CaptureToCollection(itemName);
			}
		}
	}
	
	public void CancelItemPurchase()
	{
	}
	
	public void CancelEngkantoPurchase()
	{
	}
}
