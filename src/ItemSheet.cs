/// <summary>
/// One row of the item sheet: an item, a piece of equipment or an engkanto on sale, with its stock,
/// limit and price. Sorted by itemID.
/// </summary>
[System.Serializable]
public class ItemSheet : System.IComparable<ItemSheet> {
	public int itemID;
	public string itemName = string.Empty;
	public string descriptiveName = string.Empty;
	public ItemType itemType;
	public TargetType targetType;
	public SkillType skillType;
	public int itemQty;
	public int itemLimit;
	public int itemPrice;
	public int hpVal, spVal, strVal, agiVal;

	public int CompareTo(ItemSheet other){
		if(other == null) return 1;
		return itemID.CompareTo(other.itemID);
	}
}
