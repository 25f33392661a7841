/// <summary>
/// Kind of entry an item sheet row describes, such as item or equipment.
/// </summary>
public enum ItemType {
	item,
	equipment,
	engkanto,
	shop
}
