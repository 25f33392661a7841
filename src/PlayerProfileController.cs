/*
 * Runs the player profile page: the player name, a gender choice with its avatar, and a grid of
 * owned inventory items with a details panel. Entering the page loads the profile and builds the
 * grid; leaving it returns the grid icons to the pool. Icons receive this controller through
 * InitializeValues, and ShowItemInfo fills or clears the details panel. The gender is stored under
 * the PlayerGender key, which SetGender writes and LoadPlayerProfile reads.
 */
using System.Collections.Generic;

using UnityEngine;

public class PlayerProfileController : AddMenuController
{
    public Transform                rosterParent     = null;
    
    public UIDraggablePanelEdited   uiDragPanel      = null;
    public UILabel                  label            = null;
    
    public TweenScale               profilePop       = null;
    public UILabel                  labelProfile     = null;
    public UICheckbox               male             = null;
    public UICheckbox               female           = null;
    public Transform                profileParent    = null;
    private GameObject              avatar           = null;

    public List<GameObject>         roster           = new List<GameObject>();
    private bool                    isPressed        = false;
    private bool                    isOpened         = false;
    private float                   pressedTimer     = 0.0f;
    
    public UILabel                  itemName         = null;
    public UILabel                  itemDesc         = null;
    public UILabel                  itemCount        = null;
    public GameObject               bg               = null;

    private string selectedItem                   = string.Empty;
    private string inventoryCount                 = string.Empty;

    #region AddMenuController
    public override void MenuPageNotMatch ()
    {
        ReleaseRoster();
    }
    
    public override void MenuPageMatch ()
    {
        base.MenuPageMatch();
        PopulateRoster();
    }
    #endregion


    public void PopulateRoster ()
    {
        // Starts with the details panel hidden, so no item from an earlier visit stays shown.
        ShowItemInfo(string.Empty, 0, 0, false);

        LoadPlayerProfile();

        float hpos = 0.0f;
        float vpos = 90f;
        label.text = Game.Manager.PlayerName;

        int cycleCount = 0;
        int runCount = 0;

        int numItems = Item.Manager.itemSheet.Count;

        // INITIALIZE ROSTER ARRAY
        roster = new List<GameObject> ();
        // The loops run numItems * 3 times, which is at least numItems, so runCount walks the
        // whole item sheet. Only runCount moves through the sheet; the loop counters just bound
        // the walk.
        for (int j = 0; j < numItems; ++j)
        {
            for (int i = 0; i < 3; ++i)
            {
                if ( runCount < numItems) 
                {
                    // Only non-engkanto items the player holds get an icon, and skipped items
                    // still advance runCount.
                    if (Item.Manager.itemSheet [runCount].itemType != ItemType.engkanto && Item.Manager.itemSheet [runCount].itemQty > 0) 
                    {
						roster.Add (Resource.Manager.RequestObject ("inventory_icon", rosterParent, string.Empty, true));
						roster [roster.Count - 1].transform.localPosition = new Vector3 (hpos, vpos, -1f); 
						roster [roster.Count - 1].transform.localRotation = Quaternion.identity;
						roster [roster.Count - 1].transform.localScale = new Vector3 (1f, 1f, 1f);

						InventorySelection is1 = (InventorySelection)roster [roster.Count - 1].GetComponent ("InventorySelection");
						is1.name = "inventory_icon";
						is1.uiCheckBox.isChecked = false;
						is1.uiCheckBox.radioButtonRoot = rosterParent;
						is1.InitializeValues (this, Item.Manager.itemSheet [runCount].itemName, Item.Manager.itemSheet [runCount].itemQty, Item.Manager.itemSheet [runCount].itemLimit, uiDragPanel);
						is1.OnEnable ();
						hpos += 142;
						cycleCount++;
                    }
                    runCount++;
                }

                // Icons step 142 to the right. After the third icon in a row, cycleCount passes 2,
                // so the row wraps to x = 0 and moves 80 down. For example, a sheet of A(2),
                // B(engkanto), C(0), D(1), E(3), F(1) puts A, D and E at y = 90 and F at (0, 10).
                if (cycleCount > 2)
                {
                    cycleCount = 0;
                    hpos = 0;
                    vpos -= 80;
                }
            }
        }
    }

    public void ReleaseRoster ()
    {
        if (roster.Count > 0)
        {
            for (int i = 0; i < roster.Count; ++i)
            {
                if (Resource.Manager != null)
                {
                    Resource.Manager.ReleaseObject(roster[i]);
                }
            }
        }
    }

    public void SubmitPlayerName (string name)
    {
        Game.Manager.PlayerName = name;
        label.text = name;
    }
    public void EditProfile (int i)
    {
        // 0 plays the profile popup forward; any other value plays it backwards.
        if (i == 0)
        {
            profilePop.Play (true);
        }
        else
        {
            profilePop.Play (false);
        }
    }


    public void SetGender (int i)
    {
        SecurePrefs.SetInt ("PlayerGender", i);
        LoadPlayerProfile();
    }


    public void LoadPlayerProfile ()
    {
        // The previous avatar is released first, so only one avatar sits under profileParent when
        // the profile is reloaded, for example after SetGender.
        if (avatar != null)
        {
            Resource.Manager.ReleaseObject(avatar);
        }
        labelProfile.text = Game.Manager.PlayerName;
        // A missing key defaults to 0, which selects the male avatar and checkbox; 1 selects the
        // female ones.
        if (!SecurePrefs.HasKey ("PlayerGender"))
        {
            SecurePrefs.SetInt("PlayerGender", 0);
        }

        if (SecurePrefs.GetInt ("PlayerGender") == 0)
        {
            male.isChecked = true;
            female.isChecked = false;
            avatar = Resource.Manager.RequestObject("MaleAvatar", profileParent, string.Empty, true);
            avatar.transform.localPosition = Vector3.zero;
        }
        else if (SecurePrefs.GetInt ("PlayerGender") == 1)
        {
            male.isChecked = false;
            female.isChecked = true;
            avatar = Resource.Manager.RequestObject("FemaleAvatar", profileParent, string.Empty, true);
            avatar.transform.localPosition = Vector3.zero;
        }
        // DontRequireReceiver lets this message go unanswered without an error.
        avatar.SendMessage("MakePixelPerfect",SendMessageOptions.DontRequireReceiver);
    }

    public void ShowItemInfo (string name, int qty, int lim, bool boo)
    {
        selectedItem    = name;
        isPressed       = boo;
        // The count is built even when hiding; for example, qty 3 and lim 10 give "3/10".
        inventoryCount  = qty + "/" + lim;

        if (boo)
        {
            // The description is looked up under the item name plus _desc.
            Language.Manager.Localize(selectedItem, itemName, "Futuram");
            Language.Manager.Localize(selectedItem + "_desc", itemDesc, "Futuram");
            itemCount.text = inventoryCount;
            bg.SetActive(true);
        }
        else
        {
            itemName.text = string.Empty;
            itemDesc.text = string.Empty;
            itemCount.text = string.Empty;
            bg.SetActive(false);
        }
    }
}
