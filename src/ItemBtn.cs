using UnityEngine;

/// <summary>
/// A button of the battle's item bar: it shows the item's stock and, on the player's turn, selects
/// the item when there is any left.
/// </summary>
public class ItemBtn : ItemValues {
	public UISprite itemIcon;
	public UILabel itemQtyLabel;
	private string itemName = string.Empty;
	private int itemQty;

	public void Initialize(string name, int qty){
		base.Initialize(name);
		itemName = name;
		itemIcon.spriteName = name;
		itemIcon.MakePixelPerfect();
		SetQty(qty);
	}

	public void OnEnable(){
		Item.updateItemQty += updateItemQty;
	}

	public void OnDisable(){
		Item.updateItemQty -= updateItemQty;
	}

	public void updateItemQty(string name, int qty, int lim){
		if(name == itemName){
			SetQty(qty);
		}
	}

	private void SetQty(int qty){
		itemQty = qty;
		itemQtyLabel.text = qty + string.Empty;
		itemIcon.alpha = qty > 0 ? 1f : 0.5f;
	}

	public void OnClick(){
		if(itemQty > 0 && Combat.Manager.currentTurn == Affiliation.player && Combat.Manager.phase != CombatPhase.SelectTarget){
			Combat.Manager.SelectItem(itemName);
		}
	}
}
