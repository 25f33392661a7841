/// <summary>
/// Saved record of one piece of equipment; -1 means not worn.
/// </summary>
[System.Serializable]
public class EquipmentData {
	public int itemID;
	public int captureID = -1;
	public int slot = -1;
}
