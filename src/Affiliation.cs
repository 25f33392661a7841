/// <summary>
/// The side a monster fights on; player0 and player1 are older names of player.
/// </summary>
public enum Affiliation {
	player = 0,
	enemy = 1,
	player0 = player,
	player1 = player
}
