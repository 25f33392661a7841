/// <summary>
/// A mission pin's state, saved as its number: main missions 0 to 3, side missions 4 to 7, boss
/// missions 8 to 11.
/// </summary>
public enum StageStatus {
	mainlocked,
	mainunlocked,
	maincurrent,
	maincompleted,
	sidelocked,
	sideunlocked,
	sidecurrent,
	sidecompleted,
	bosslocked,
	bossunlocked,
	bosscurrent,
	bosscompleted,
	none
}
