using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton that owns the item sheet and keeps quantities in step with saved data and with
/// listeners of updateItemQty.
/// </summary>
public class Item : MonoBehaviour {

	private static Item manager;
    public List<ItemSheet> itemSheet = new List<ItemSheet>();
		public string itemNamesList = string.Empty;
    public bool isRigged;
		public delegate void UpdateItemQty(string name, int qty, int lim);
    public static event UpdateItemQty updateItemQty;

    /// <summary>
    /// Falls back to a scene instance, then to the ItemManager prefab in Resources, so callers
    /// never see null unless the prefab is absent.
    /// </summary>
    public static Item Manager {
        get {
            if (manager == null) {
                manager = FindObjectOfType(typeof(Item)) as Item;


                if (manager == null) {
                    manager = ((GameObject)Instantiate(Resources.Load("System/ItemManager", typeof(GameObject)))).GetComponent<Item>();
                    manager.gameObject.name = "ItemManager";
                }
            }

            return manager;
        }
    }

    public void Awake() {
        DontDestroyOnLoad(gameObject);
        if (manager == null) { // should only be one item manager and it should stay forever
            manager = this;
        } else if (manager != this) {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Returns -1 when the name is absent; with duplicate names the last match wins because the
    /// loop never breaks.
    /// </summary>
    public int ItemInfo(string itemName) { // function for getting the index of the item name inside the item sheet
        int index = -1;
        for (int i=0; i<itemSheet.Count; i++) {
            if (itemName == itemSheet[i].itemName) {
                index = i;
            }
        }
        return index;
    }

    /// <summary>
    /// An unknown name falls back to index 0, so it returns the first item's types instead of
    /// failing; an empty sheet throws.
    /// </summary>
    public int[] VerifyItem(string itemName) { // function for checking what the target type and skill type of the item is if and only if the item is being used in battle
        int index = 0;
        for (int i=0; i<itemSheet.Count; i++) {
            if (itemName == itemSheet[i].itemName) {
                index = i;
            }
        }

        // Element 0 is the target type, element 1 the skill type, both as their enum integer
        // values.
        return new int[2] {(int)itemSheet[index].targetType, (int)itemSheet[index].skillType};
    }

    /// <summary>
    /// While rigged, quantity is not reduced but listeners are still notified. Nothing stops the
    /// quantity going below zero.
    /// </summary>
    public void ConsumeItem(string name) { // function that can decrease quatity of a select item in the item sheet list
        for(int i=0; i< itemSheet.Count; i++) {
            if (itemSheet[i].itemName == name) {
                if (isRigged == false) {
                    itemSheet[i].itemQty --;
                }
                if (updateItemQty != null) {
                    updateItemQty( name, itemSheet[i].itemQty, itemSheet[i].itemLimit);
                }
                SaveItems();
            }
        }
    }

    /// <summary>
    /// Adds one only below the limit; a full or unknown item returns {0, 0}. Example: qty 4, limit
    /// 5 gives {5, 5}; calling again gives {0, 0}.
    /// </summary>
    public int[] ItemReward(string name) { // function for rewarding the player items
        int[] returnValue = new int[2];
        for (int i = 0; i<itemSheet.Count; i++) {
            if (itemSheet[i].itemName == name && 
                itemSheet[i].itemQty < itemSheet[i].itemLimit) {
                itemSheet[i].itemQty ++;
                returnValue[0] = itemSheet[i].itemQty;
                returnValue[1] = itemSheet[i].itemLimit;
                if (updateItemQty != null) {
                    updateItemQty( name, returnValue[0], returnValue[1]);
                }
                SaveItems();
            }
        }
        return returnValue;
    }

    public int[] PurchaseItem(string name) {
                int[] returnValue = new int[2];
        for(int i =0; i<itemSheet.Count; i++) {
            if (itemSheet[i].itemName == name && 
                itemSheet[i].itemQty < itemSheet[i].itemLimit && // you cannot purchase an item if the stock has reached is maximum limit
                (Game.Manager.PlayerGold >= itemSheet[i].itemPrice)) { // you cannot purchase an item if you cannot afford the item
                Game.Manager.PlayerGold -= itemSheet[i].itemPrice;

                itemSheet[i].itemQty ++;
                returnValue[0] = itemSheet[i].itemQty;
                returnValue[1] = itemSheet[i].itemLimit;
                if (updateItemQty != null) {
                    updateItemQty((itemSheet[i].itemName), returnValue[0], returnValue[1]);
                }
                SaveItems();
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Sends qty 1 for the named item and 0 for every other item, with limit -1; stock and save
    /// data are untouched and the returned array is always {0, 0}.
    /// </summary>
    public int[] RigPurchaseItem(string name) {
        int[] returnValue = new int[2];
        for(int i =0; i<itemSheet.Count; i++) {
            int qty = 0;
            if (itemSheet[i].itemName == name) {
                qty = 1; // RIGGING, GIVE UNLIMITED ITEMS
            }
            else {
                qty = 0; // RIGGING, DEACTIVE OBJECT
            }
            if (updateItemQty != null) {
                updateItemQty(itemSheet[i].itemName, qty, -1 );
            }
        }
        return returnValue;
    }

    /// <summary>
    /// The -1 arguments are passed through to AddEquipment as given; only the first matching
    /// equipment entry is added.
    /// </summary>
    public void VerifyEquipment(string name) { // unlocks equipment if bought at all
        for (int i = 0; i < itemSheet.Count; i++) {
            if (itemSheet[i].itemName == name && itemSheet[i].itemType == ItemType.equipment) {
                Equipment.Manager.AddEquipment(itemSheet[i].itemID, -1, -1);
                Equipment.Manager.SaveEquipments();
                break;
            }
        }
    }

    /// <summary>
    /// Returns {0, 0} for an unknown name, which looks the same as an empty stock.
    /// </summary>
    public int[] CheckItemStock(string name) {
        int[] returnValue = new int[2];
        for (int i = 0; i < itemSheet.Count; i++) {
            if (itemSheet[i].itemName == name) {
                returnValue[0] = itemSheet[i].itemQty;
                returnValue[1] = itemSheet[i].itemLimit;
            }
        }
        return returnValue;
    }

    public void SortItemsByID() {
        itemSheet.Sort();
    }

    /// <summary>
    /// Saves quantities only, by position after sorting, so the save format depends on a stable
    /// sort order. Example: quantities 3, 0, 2 save as "3,0,2".
    /// </summary>
    public void SaveItems() {
        SortItemsByID();
        string itemString = string.Empty;
        for (int i = 0; i < itemSheet.Count; i++) {
            itemString += (itemSheet[i].itemQty);

            if (i != itemSheet.Count - 1) // to avoid an extra comma at the end of saved string
                itemString += ",";
        }

        SaveData.Manager.SaveItems(itemString);
    }

    /// <summary>
    /// Relies on the sheet being in the same sorted order as when saved; more saved values than
    /// sheet entries throws.
    /// </summary>
    public void LoadItems() {
        int[] itemData = SaveData.Manager.LoadSavedItems();
        for (int i = 0; i < itemData.Length; i ++) {
            itemSheet[i].itemQty = itemData[i];
        }
    }

    /// <summary>
    /// Rigging lasts only until the next scene load.
    /// </summary>
    public void OnLevelWasLoaded(int level) {
        isRigged = false;
    }

    [ContextMenu("GetItemNames")]
    public void GetItemNames() {
        itemNamesList = string.Empty;
        for(int i=0; i < itemSheet.Count; i++) {
            itemNamesList += itemSheet[i].itemName + "\n";
        }
    }

    [ContextMenu("RemoveNamelessEntry")]
    public void RemoveNamelessEntry() {
        for(int i=0; i< itemSheet.Count; i++) {
            if (itemSheet[i].itemName == string.Empty) {
                // The index is stepped back so the entry that shifted into the removed slot is
                // also checked.
                itemSheet.Remove(itemSheet[i]);
                i--;
            }
        }
    }
}
