/// <summary>
/// Side an engkanto belongs to; neutral is the first value and the default.
/// </summary>
public enum MonsterSide {
	neutral,
	good,
	evil,
	hybrid
}
