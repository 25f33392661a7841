/*
 * Inventory cell that InitializeValues fills with its controller, item name, quantity, limit and
 * scroll panel. A click shows the item's info, passing the opposite of the checkbox state.
 */
using UnityEngine;

public class InventorySelection : Identity {
	
	private string itemName;
	private int itemQty;
	private int itemLim;
	public UISprite itemIcon;
	public PlayerProfileController ppController;
    public UICheckbox uiCheckBox;
	
	public void InitializeValues(PlayerProfileController pCon, string iName, int qty, int lim, UIDraggablePanelEdited uiDragPanel)
	{
		itemName = iName;
		itemQty = qty;
		itemLim = lim;
		itemIcon.spriteName =iName;
		ppController = pCon;
		// Hands the given panel to the drag-contents component on this object.
		GetComponent<UIDragPanelContentsEdited>().draggablePanel = uiDragPanel;
	}
	
	public void OnClick()
	{
		ppController.ShowItemInfo(itemName, itemQty, itemLim, !uiCheckBox.isChecked);
	}
}
