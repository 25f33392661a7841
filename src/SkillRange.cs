/// <summary>
/// Where the caster goes to cast; stationary (4) casts from its own place.
/// </summary>
public enum SkillRange {
	melee,
	ranged,
	groupedMelee,
	groupedRanged,
	stationary = 4
}
