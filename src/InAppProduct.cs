/// <summary>
/// A folkstone pack on sale in the store: its store id, the price shown and the folkstones it
/// gives.
/// </summary>
[System.Serializable]
public class InAppProduct {
	public string productId;
	public string FolkstonesPurchaseDisplay;
	public int FolkstonesValue;
}
