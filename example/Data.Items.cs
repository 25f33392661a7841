// The items' data for the battle: each of the six items of the item bar is also a skill (Combat
// checks items with Skills.VerifySkill), played by the invisible ItemCaster through a pooled prefab
// carrying its skill class; the modifiers and effects those classes request; the slot machine's
// instructions.

public static partial class Data
{
	static partial void Items(Sheets s)
	{
		// Heals are a percent of the target's base HP; the item caster has no stats to add.
		Skill<ItemHeal>(s, "item_herbPotion", 1, TargetType.single, SkillType.heal, SkillRange.stationary, 0, 0, 30, 0);
		Skill<ItemMultiHeal>(s, "item_healingScroll", 1, TargetType.multi, SkillType.heal, SkillRange.stationary, 0, 0, 20, 0);
		// The shield absorbs all of a hit (100%) for a turn; the rune adds a quarter to STR for two.
		Skill<AbsorbSpellShield>(s, "item_shield", 1, TargetType.single, SkillType.heal, SkillRange.stationary, 0, 0, 0, 0);
		Buff(s, "item_shield", new SkillBuff { skillDuration = 1, hpBuffer = 100 });
		Skill<WarCry>(s, "item_runeOfRage", 1, TargetType.single, SkillType.heal, SkillRange.stationary, 0, 0, 0, 0);
		Buff(s, "item_runeOfRage", new SkillBuff { skillDuration = 2, strBuffer = 25 });
		Skill<CureAll>(s, "item_cureVial", 1, TargetType.single, SkillType.heal, SkillRange.stationary, 0, 0, 0, 0);
		Buff(s, "item_cureVial", new SkillBuff { skillDuration = 1 });
		// The scroll targets an enemy and starts the capture's slot machine.
		Skill<CaptureScroll>(s, "item_captureScroll", 1, TargetType.single, SkillType.damage, SkillRange.stationary, 0, 0, 0, 0);

		s.Pooled<AbsorbShield>("AbsorbShield", 1);
		s.Pooled<StrModifier>("StrModifier", 1);
		s.Pooled<AgiModifier>("AgiModifier", 1);
		s.Pooled<StatusImmunity>("StatusImmunity", 1);
		s.Pooled<SolarChargeEffect>("SolarChargeEffect", 1, e => e.particleSystem = Particles(e.gameObject, 0.5f));

		s.Text("MinigameInstructions1", "Tap to spin the reels!");
		s.Text("MinigameInstructions2", "Tap to stop the reels!");
	}

	static void Buff(Sheets s, string skill, SkillBuff buff) { s.Skills.Find(k => k.name == skill).skillBuff = buff; }
}
