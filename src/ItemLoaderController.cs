/*
 * Fills a fixed set of item buttons with their stock counts when the object registers, and returns
 * the pooled objects in its roster list when it unregisters.
 */
using System.Collections.Generic;

using UnityEngine;

public class ItemLoaderController : Identity
{
    public Transform rosterParent      = null;
    public ItemBtn[] itemBtns          = null;

    private List<GameObject> itemRoster = new List<GameObject>();
    /// <summary>
    /// Order matters because entry i initializes itemBtns[i], so itemBtns needs at least as many
    /// elements as this list, which is six.
    /// </summary>
    private string[] itemList = new string[] {	"item_herbPotion",
                      							"item_healingScroll",
                      							"item_shield",
                      							"item_runeOfRage",
												"item_cureVial",
												"item_captureScroll"
                      						};

    #region IDENTITY
    public override void RegisterThis ()
    {
        base.RegisterThis ();
        PopulateItemRoster();
    }

    public override void UnregisterThis ()
    {
        base.UnregisterThis ();
        ReleaseItemRoster();
    }
    #endregion

    public List<GameObject> GetItemRoster ()
    {
        return itemRoster;
    }

    public void PopulateItemRoster ()
    {
        for (int i = 0; i < itemList.Length; ++i) 
		{
			// Only the first element of the returned stock array is passed to the button as its
			// count.
			int[] count = Item.Manager.CheckItemStock(itemList[i]);
            itemBtns[i].Initialize(itemList[i], count[0]);
        }
    }

    public void ReleaseItemRoster ()
    {
        if (itemRoster.Count > 0)
        {
            for (int i = 0; i < itemRoster.Count; ++i)
            {
                if (Resource.Manager != null)
                {
                    Resource.Manager.ReleaseObject(itemRoster[i]);
                }
            }
        }
    }
}
