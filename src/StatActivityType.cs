/// <summary>
/// Five stat kinds, numbered 0 to 4 in declared order.
/// </summary>
public enum StatActivityType {
	health,
	stamina,
	str,
	agi,
	exp
}
