/// <summary>
/// offense is the name the targeting code gives to damage.
/// </summary>
public enum SkillType {
	damage,
	heal,
	offense = damage
}
