/// <summary>
/// The side a monster fights on.
/// </summary>
public enum Affiliation {
	player = 0,
	enemy = 1
}
