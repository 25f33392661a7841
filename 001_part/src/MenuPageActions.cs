public enum MenuPageActions {
	none
}
