/// <summary>
/// Actions a menu page can carry; none is the only one.
/// </summary>
public enum MenuPageActions {
	none
}
