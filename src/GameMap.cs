/// <summary>
/// The UI map on show: the menu, the mission map or the battle. Each has its own parts.
/// </summary>
public enum GameMap {
	menu,
	missionMap,
	combat
}
