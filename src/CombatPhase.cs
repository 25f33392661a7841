/// <summary>
/// The steps of a combat turn, from choosing the caster to ending the turn.
/// </summary>
public enum CombatPhase {
	SelectCaster,
	SelectSkill,
	SelectItem,
	SelectTarget,
	EndTurn
}
