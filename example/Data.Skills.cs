// The skills' data: creatures of their own classes (outside Data.Creatures) whose four skills are
// the skill classes the battle's creatures do not carry (it gives each DamageSkill,
// MultiDamageSkill and Heal), and the pool entries those skills request by name: the status
// ailments, the modifiers and the effect modules, with particle systems where the effects wait.
using System;
using UnityEngine;
using static SceneKit;

public static partial class Data
{
	static partial void Skills(Sheets s)
	{
		// Status ailments (SkillBase.CheckStatusAilment) and modifiers (the buff skills).
		s.Pooled<Stun>("Stun", 2);
		s.Pooled<Poison>("Poison", 2);
		s.Pooled<Bleed>("Bleed", 2);
		s.Pooled<Burn>("Burn", 2);
		s.Pooled<Taunt>("Taunt", 2);
		s.Pooled<Curse>("Curse", 2);
		s.Pooled<Slow>("Slow", 2);
		s.Pooled<AbsorbShield>("AbsorbShield", 2);
		s.Pooled<ReflectShield>("ReflectShield", 1);
		s.Pooled<Charge>("Charge", 1);
		s.Pooled<Lifesteal>("Lifesteal", 1);
		s.Pooled<StrModifier>("StrModifier", 1);
		s.Pooled<AgiModifier>("AgiModifier", 2);
		s.Pooled<StatusImmunity>("StatusImmunity", 1);

		// Effect modules: each calls its skill back by name when its particles end.
		s.Pooled<GenericHitEffectRandom>("GenericHitEffectRandom", 2, e => { e.particleSystem = Particles(e.gameObject, 1f); e.particleSystem.loop = true; });
		s.Pooled<GroundEffect>("GroundEffect", 1, e => e.particleSystem = Particles(e.gameObject, 0.3f));
		foreach (string burn in new[] { "BurnEffect", "EarthSpiritEffect", "SaplingBombEffect" })
			s.Pooled<BurnEffect>(burn, 2, e => e.particleSystem = Particles(e.gameObject, 0.5f));
		s.Pooled<CurseEffect>("CurseEffect", 2, e => e.particleSystem = Particles(e.gameObject, 0.5f));
		s.Pooled<GrowlEffect>("GrowlEffect", 1, e => e.particleSystem = Particles(e.gameObject, 0.6f));
		s.Pooled<HellFireEffect>("HellFireEffect", 1, e => e.particleSystem = Particles(e.gameObject, 0.6f));
		foreach (string flash in new[] { "HolyFireEffect", "FlashEffect" })
			s.Pooled<HolyFireEffect>(flash, 1, e => e.particleSystem = Particles(e.gameObject, 0.6f));
		s.Pooled<LunarLightEffect>("LunarLightEffect", 1, e => e.particleSystem = Particles(e.gameObject, 0.6f));
		s.Pooled<LightningEffect>("LightningEffect", 2, e => e.particleSystem = Particles(e.gameObject, 0.4f));
		foreach (string lazer in new[] { "LazerEffect", "BakunawaLazerEffect" })
			s.Pooled<LazerEffect>(lazer, 1, e => { e.particleSystem = Particles(e.gameObject, 1.2f); e.rotationObj = Obj("Rotation", e.gameObject).transform; });
		s.Pooled<SmokeScreenEffect>("SmokeScreenEffect", 1, e => e.particleSystem = Particles(e.gameObject, 0.6f));
		s.Pooled<SolarChargeEffect>("SolarChargeEffect", 1, e => e.particleSystem = Particles(e.gameObject, 0.5f));
		s.Pooled<BatibatNightmareEffect>("BatibatNightmareEffect", 1, e => e.particleSystem = Particles(e.gameObject, 0.6f));
		s.Pooled<SlashSprite>("SlashSprite", 3, e => e.gameObject.AddComponent<UISprite>());
		// The rows of a unit's ailments in its info panel (a double click on the unit).
		s.Pooled<StatusAilmentInfo>("StatusAilmentInfo", 7);
		s.Pooled<MonsterDamaged>("MonsterPoisoned", 1, d => d.to = Color.magenta);

		// A mission whose enemies burn and poison (the balbal and diwata of level 5), so that the party's
		// cleanses have ailments to take.
		s.Mindanao[19].enemyParty = new EnemyPartyList { middle = "balbal", bottom = "diwata", top = "", middleLevel = 5, bottomLevel = 5 };

		// name, element, side, HP, SP, STR, AGI, and four skills (levels 1, 3, 5, 7).
		Caster<Apolaki>(s, "apolaki", ElementAffinity.fire, MonsterSide.good, 120, 90, 24, 20,
			Hit<SlashDamage>("slash", TargetType.single, 10, 14, StatusAilment.bleed, 40),
			Buff<SolarCharge>("solarCharge", TargetType.self, 15, 0, new SkillBuff { skillDuration = 2, dmgBuffer = 50 }),
			Buff<WarCry>("warCry", TargetType.single, 20, 0, new SkillBuff { skillDuration = 2, strBuffer = 25, agiBuffer = 25 }),
			Hit<VictoriousFury>("victoriousFury", TargetType.multi, 35, 12, StatusAilment.bleed, 30));
		Caster<Mayari>(s, "mayari", ElementAffinity.water, MonsterSide.good, 100, 90, 20, 24,
			Hit<RainbowArrow>("rainbowArrow", TargetType.single, 10, 14),
			Hit<LucentLight>("lucentLight", TargetType.multi, 25, 10),
			Buff<MajesticRadiance>("majesticRadiance", TargetType.multi, 25, 0, new SkillBuff { skillDuration = 2, agiBuffer = 30 }),
			Hit<HolyFire>("holyFire", TargetType.multi, 35, 12, StatusAilment.burn, 30));
		Caster<Bakunawa>(s, "bakunawa", ElementAffinity.water, MonsterSide.evil, 140, 70, 26, 12,
			Hit<BakunawaWaterBeam>("waterBeam", TargetType.single, 10, 14),
			Hit<Growl>("growl", TargetType.multi, 20, 8, StatusAilment.curse, 50),
			Hit<AttackAndBuff>("devour", TargetType.single, 25, 16, buff: new SkillBuff { skillDuration = 2, strBuffer = 20, agiBuffer = 20 }),
			Hit<MultiCurse>("eclipse", TargetType.multi, 35, 12, StatusAilment.curse, 40));
		Caster<Minokawa>(s, "minokawa", ElementAffinity.wind, MonsterSide.good, 110, 80, 22, 22,
			Hit<SingleStun>("peck", TargetType.single, 12, 12, StatusAilment.stun, 50),
			Buff<AbsorbSpellShield>("steelShield", TargetType.single, 20, 0, new SkillBuff { skillDuration = 2, hpBuffer = 40 }),
			Buff<ReflectSpellShield>("mirrorWing", TargetType.single, 25, 0, new SkillBuff { skillDuration = 2, hpBuffer = 30 }),
			Hit<StormFury>("stormFury", TargetType.multi, 35, 12, StatusAilment.stun, 20));
		Caster<Diwata>(s, "diwata", ElementAffinity.earth, MonsterSide.good, 100, 100, 18, 22,
			Hit<EarthSpirit>("earthSpirit", TargetType.single, 10, 14, StatusAilment.slow, 40),
			Hit<SaplingBomb>("saplingBomb", TargetType.single, 15, 12, StatusAilment.poison, 50),
			Buff<CureAll>("cureAll", TargetType.single, 25, 0, new SkillBuff { skillDuration = 2 }),
			Buff<MultiAbsorbSpellShield>("grove", TargetType.multi, 35, 0, new SkillBuff { skillDuration = 2, hpBuffer = 30 }));
		Caster<Siyokoy>(s, "siyokoy", ElementAffinity.water, MonsterSide.evil, 110, 70, 22, 20,
			Hit<ElementalShot>("elementalShot", TargetType.single, 10, 14),
			Hit<MultiStun>("tidalShock", TargetType.multi, 25, 8, StatusAilment.stun, 30),
			Hit<SingleSlow>("spear", TargetType.single, 15, 14, StatusAilment.slow, 60),
			Hit<MultiSlow>("riptide", TargetType.multi, 30, 10, StatusAilment.slow, 50));
		Caster<Batibat>(s, "batibat", ElementAffinity.earth, MonsterSide.evil, 120, 70, 22, 14,
			Hit<SingleCurse>("smother", TargetType.single, 12, 12, StatusAilment.curse, 60),
			Hit<Nightmare>("nightmare", TargetType.multi, 25, 10, StatusAilment.curse, 40),
			Buff<LifestealBuff>("leech", TargetType.self, 20, 0, new SkillBuff { skillDuration = 2, isLifesteal = true }),
			Hit<DamageSkill>("dread", TargetType.single, 20, 14, StatusAilment.taunt, 60));
		Caster<Sigbin>(s, "sigbin", ElementAffinity.earth, MonsterSide.hybrid, 90, 70, 20, 26,
			Hit<MultiBleed>("rend", TargetType.multi, 15, 8, StatusAilment.bleed, 50),
			Hit<SpectralArrow>("shadowBolt", TargetType.multi, 25, 10, StatusAilment.slow, 30),
			Buff<RapidDash>("rapidDash", TargetType.single, 15, 0, new SkillBuff { skillDuration = 2, agiBuffer = 30 }),
			Buff<ItemMultiHeal>("feast", TargetType.multi, 30, 20, new SkillBuff()));
		Caster<Balbal>(s, "balbal", ElementAffinity.fire, MonsterSide.evil, 110, 70, 24, 18,
			Hit<FireSlash>("fireSlash", TargetType.single, 12, 12, StatusAilment.burn, 60),
			Hit<HellFire>("hellFire", TargetType.multi, 25, 10, StatusAilment.burn, 40),
			Hit<SingleBurn>("flame", TargetType.single, 20, 16, StatusAilment.burn, 50),
			Hit<MultiBurn>("inferno", TargetType.multi, 35, 12, StatusAilment.burn, 30));
		Caster<Sarangay>(s, "sarangay", ElementAffinity.earth, MonsterSide.neutral, 140, 60, 26, 12,
			Hit<GroundBreakSkill>("gore", TargetType.single, 10, 14, StatusAilment.stun, 20),
			Hit<GreatStampede>("stampede", TargetType.multi, 25, 10),
			Hit<MultiGroundBreakSkill>("quake", TargetType.multi, 30, 12, StatusAilment.stun, 20),
			Hit<CaptureScroll>("snare", TargetType.single, 10, 0));
		Caster<Sari>(s, "sari", ElementAffinity.water, MonsterSide.good, 90, 100, 16, 20,
			Buff<Antidote>("antidote", TargetType.single, 10, 0, new SkillBuff()),
			Buff<Ointment>("ointment", TargetType.single, 10, 0, new SkillBuff()),
			Buff<ItemHeal>("remedy", TargetType.single, 20, 30, new SkillBuff()),
			Buff<MultiHeal>("blessing", TargetType.multi, 35, 20, new SkillBuff()));
	}

	/// <summary>A creature whose skills are of the given classes: each row and skill prefab is
	/// registered first, at levels 1, 3, 5, 7, so that Creature (which keeps rows and prefabs already
	/// there) adds only the sheet and the creature's prefab.</summary>
	static void Caster<T>(Sheets s, string name, ElementAffinity element, MonsterSide side, float hp, float sp, float str, float agi, params Func<Sheets, string, int, string>[] rows) where T : MonsterBase
	{
		var skills = new string[rows.Length];
		for (int i = 0; i < rows.Length; i++) skills[i] = rows[i](s, name, 1 + 2 * i);
		Creature<T>(s, name, element, side, hp, sp, str, agi, skills);
	}

	/// <summary>A damage skill of class T on the enemies (one, or all): its ailment and chance.</summary>
	static Func<Sheets, string, int, string> Hit<T>(string name, TargetType target, int cost, int damage, StatusAilment ailment = StatusAilment.none, int chance = 0, SkillBuff buff = null) where T : SkillBase
	{
		SkillRange range = target == TargetType.single ? SkillRange.melee : SkillRange.groupedRanged;
		return Row<T>(name, target, SkillType.damage, range, cost, target == TargetType.single ? 0 : 1, damage, 50, ailment, chance, buff ?? new SkillBuff());
	}

	/// <summary>A skill of class T on the own side (the caster, an ally or all): a heal, a cleanse
	/// or a buff with its SkillBuff values, cast from the caster's place.</summary>
	static Func<Sheets, string, int, string> Buff<T>(string name, TargetType target, int cost, int damage, SkillBuff buff) where T : SkillBase
	{
		return Row<T>(name, target, SkillType.heal, SkillRange.stationary, cost, 2, damage, 0, StatusAilment.none, 0, buff);
	}

	static Func<Sheets, string, int, string> Row<T>(string name, TargetType target, SkillType type, SkillRange range, int cost, int cooldown, int damage, float strFactor, StatusAilment ailment, int chance, SkillBuff buff) where T : SkillBase
	{
		return (s, creature, level) => {
			var row = new SkillSheet {
				name = creature + "_" + name, soundClip = "", targetType = target, skillType = type, skillRange = range,
				isShield = buff.hpBuffer > 0, levelUnlocked = level, cost = cost, cooldown = cooldown, expRewardWhenUsed = 5, skillDamage = damage,
				strFactor = strFactor, skillCrit = 5, skillBuff = buff, statusAilment = ailment, statusAilmentChance = chance,
			};
			s.Skill(row);
			s.Pooled<T>(row.name, 1);
			return name;
		};
	}
}
