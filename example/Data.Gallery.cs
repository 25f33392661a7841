// The gallery's data: the names and descriptions the info popup shows, and, until the battle's
// creature sheets are merged, minimal sheets for the creatures the gallery runs capture (kapre and
// tikbalang), four skills each, one per unlock level 1, 3, 5, 7 (the info's SortSkillsByLevel).
// Battle runs first, and s.Monster/s.Skill keep the first row of a name, so the battle's rows win.
public static partial class Data
{
	static partial void Gallery(Sheets s)
	{
		GalleryMonster(s, "kapre", "Kapre", ElementAffinity.earth, 120, 80, 12, 8, "kapre_smoke", "kapre_slam", "kapre_ember", "kapre_stomp");
		GalleryMonster(s, "tikbalang", "Tikbalang", ElementAffinity.wind, 100, 90, 10, 14, "tikbalang_kick", "tikbalang_dash", "tikbalang_maze", "tikbalang_trample");
	}

	static void GalleryMonster(Sheets s, string name, string shown, ElementAffinity element, float hp, float sp, float str, float agi, params string[] skills)
	{
		s.Monster(new MonsterSheet {
			name = name, playerGivenName = name, element = element, captureChance = 50, captureReward = 50,
			baseHealth = hp, baseStamina = sp, baseStr = str, baseAgi = agi,
			healthPerLevel = 10, staminaPerLevel = 6, strPerLevel = 2, agiPerLevel = 2,
			idle = "idle", attack = "attack", skillList = skills,
		});
		s.Text(name, shown);
		s.Text(name + "_desc", "The " + shown + " of the old tales.");
		for (int i = 0; i < skills.Length; i++)
		{
			s.Skill(new SkillSheet {
				name = skills[i], targetType = i == 1 ? TargetType.multi : TargetType.single, skillType = SkillType.damage,
				levelUnlocked = 1 + 2 * i, cost = 5 + 5 * i, cooldown = i, skillDamage = 10 + 10 * i, strFactor = 50,
				skillBuff = new SkillBuff(),
			});
			s.Text(skills[i], skills[i].Substring(name.Length + 1).ToUpperInvariant());
		}
	}
}
