/// <summary>
/// Element an engkanto or attack carries; none means no element.
/// </summary>
public enum ElementAffinity {
	none,
	fire,
	water,
	wind,
	earth
}
