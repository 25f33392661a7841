/// <summary>
/// Keys for an engkanto's info: name, animations, base stats, skills, element and size.
/// </summary>
public enum MonsterInfoType {
	name,
	attack_anim,
	idle_anim,
	baseHealth,
	baseStamina,
	baseStrength,
	baseAgility,
	baseCrit,
	skill_list,
	element,
	model_size
}
