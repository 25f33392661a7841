public enum SubMenuPage {
	luzon,
	visayas,
	mindanao
}
