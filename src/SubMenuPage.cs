/// <summary>
/// Four sub-menu pages, numbered 0 to 3 in declared order, menu last.
/// </summary>
public enum SubMenuPage {
	luzon,
	visayas,
	mindanao,
	menu
}
