/// <summary>
/// The stat a training raises, saved as its number: 0 health and stamina, 1 strength, 2 agility.
/// </summary>
public enum TrainingContent {
	hpsp,
	str,
	agi
}
