/// <summary>
/// Status ailments a skill can roll on its target, in the order the skill sheets store them.
/// </summary>
public enum StatusAilment {
	none,
	stun,
	poison,
	bleed,
	burn,
	taunt,
	curse,
	slow
}
