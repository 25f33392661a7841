// The battle's data: the creatures of Data.Creatures (their sheets, their four skills each and the
// pool prefabs that carry their creature and skill classes), the "ItemCaster" sheet that
// ItemCaster loads, and the pooled effects, bars, texts, motion modules and mission backgrounds
// the battle requests.
using UnityEngine;
using static SceneKit;

public static partial class Data
{
	static partial void Battle(Sheets s)
	{
		// name, element, side, HP, SP, STR, AGI, and the four skills: single damage (level 1),
		// multi damage (3), heal (5), multi damage (7).
		Creature<Kapre>(s, "kapre", ElementAffinity.earth, MonsterSide.neutral, 130, 60, 26, 10, "smash", "groundBreak", "forestHerbs", "rampage");
		Creature<Tikbalang>(s, "tikbalang", ElementAffinity.wind, MonsterSide.hybrid, 110, 60, 22, 24, "kick", "stampede", "rest", "wildRun");
		Creature<Sirena>(s, "sirena", ElementAffinity.water, MonsterSide.neutral, 100, 80, 18, 20, "splash", "tidalWave", "song", "maelstrom");
		Creature<Santelmo>(s, "santelmo", ElementAffinity.fire, MonsterSide.good, 90, 90, 22, 22, "flare", "wildfire", "glow", "inferno");
		Creature<Aswang>(s, "aswang", ElementAffinity.fire, MonsterSide.evil, 110, 60, 22, 16, "vampiricTouch", "tendrilsOfCorruption", "feast", "frenzy");
		Creature<Anitun>(s, "anitun", ElementAffinity.wind, MonsterSide.good, 100, 90, 20, 22, "gust", "storm", "rain", "tempest");
		Creature<Duwende>(s, "duwende", ElementAffinity.earth, MonsterSide.hybrid, 80, 60, 16, 26, "pinch", "mischief", "charm", "hex");
		Creature<Manananggal>(s, "manananggal", ElementAffinity.wind, MonsterSide.evil, 100, 60, 22, 20, "claw", "swoop", "drink", "shriek");
		// The creatures whose classes add nothing to MonsterBase, so that every class has a sheet.
		Creature<Amangpuno>(s, "amangpuno", ElementAffinity.earth, MonsterSide.good, 120, 70, 20, 12, "strike", "quake", "mend", "uproot");
		Creature<Amanikable>(s, "amanikable", ElementAffinity.water, MonsterSide.good, 100, 80, 18, 18, "strike", "wave", "mend", "storm");
		Creature<Amomongo>(s, "amomongo", ElementAffinity.earth, MonsterSide.evil, 110, 60, 24, 14, "strike", "maul", "mend", "frenzy");
		Creature<Berberoka>(s, "berberoka", ElementAffinity.water, MonsterSide.evil, 120, 60, 20, 12, "strike", "flood", "mend", "drown");
		Creature<Bungisngis>(s, "bungisngis", ElementAffinity.earth, MonsterSide.evil, 130, 50, 26, 8, "strike", "stomp", "mend", "crush");
		Creature<Lidagat>(s, "lidagat", ElementAffinity.water, MonsterSide.good, 90, 90, 16, 20, "strike", "tide", "mend", "surge");
		Creature<Malandok>(s, "malandok", ElementAffinity.wind, MonsterSide.neutral, 100, 70, 18, 22, "strike", "gale", "mend", "cyclone");
		Creature<Mambabarang>(s, "mambabarang", ElementAffinity.fire, MonsterSide.evil, 90, 90, 20, 18, "strike", "swarm", "mend", "plague");
		// The manananggal's idle float flips between its two idle frames.
		s.Monsters.Find(m => m.name == "manananggal").idle = "manananggal_idle1";
		// ItemCaster (Combat.itemCaster) loads this sheet; evil, so that no hero call picks it.
		s.Monster(new MonsterSheet { name = "ItemCaster", monsterSide = MonsterSide.evil, skillList = new string[0], idle = "", attack = "" });

		s.Pooled<StatBarController>("StatBar", 6, b => {
			b.hpBar = Obj<UISlider>("HP", b.gameObject);
			b.spBar = Obj<UISlider>("SP", b.gameObject);
		});
		s.Pooled<FloatingText>("FloatingText", 4);
		s.Pooled<CanBeSelectedEffect>("CanBeSelectedEffect", 2, e => e.uiTweener = Tween(e.gameObject));
		s.Pooled<SelectedEngkantoEffect>("SelectedEngkantoEffect", 1, e => {
			e.uiTweener = Tween(e.gameObject);
			e.sprite = e.uiTweener.GetComponent<UISprite>();
		});
		s.Pooled<MonsterDamaged>("MonsterDamaged", 2, d => d.to = Color.red);
		s.Pooled<MonsterDisabled>("MonsterDisabled", 1, d => { d.fr = Color.white; d.to = new Color(0.5f, 0.5f, 0.5f); });
		s.Pooled<MoveToAttack>("MoveToAttack", 2);
		s.Pooled<MoveToCast>("MoveToCast", 1);
		s.Pooled<MoveToFloat>("MoveToFloat", 2);
		s.Pooled<MoveToResize>("MoveToResize", 2);
		s.Pooled<AnimatedFloater>("AnimatedFloater", 1);
		s.Pooled<GenericHitEffect>("GenericHitEffect", 3, e => e.particleSystem = Particles(e.gameObject, 0.3f));
		s.Pooled<RecoverEffect>("HpHeal", 1, e => e.particleSystem = Particles(e.gameObject, 0.5f));
		// The battle backgrounds that the missions name (blank placeholders).
		foreach (string background in new[] { "Forest", "Riverside", "Mountain", "Volcano" }) s.Pooled<UITexture>(background, 1);
	}

	/// <summary>A creature's sheet, its four skills (rows and prefabs) and its prefab: the creature
	/// class on a clickable root, its sprite in the child "monster".</summary>
	static void Creature<T>(Sheets s, string name, ElementAffinity element, MonsterSide side, float hp, float sp, float str, float agi, params string[] skills) where T : MonsterBase
	{
		for (int i = 0; i < skills.Length; i++) skills[i] = name + "_" + skills[i];
		s.Monster(new MonsterSheet {
			name = name, playerGivenName = name, element = element, monsterSide = side, captureChance = 10, captureReward = 20, modelSize = 1,
			baseHealth = hp, baseStamina = sp, baseStr = str, baseAgi = agi, baseCrit = 5,
			healthPerLevel = hp / 10, staminaPerLevel = sp / 15, strPerLevel = str / 8, agiPerLevel = agi / 10, critPerLevel = 0.5f,
			idle = name + "_idle", attack = name + "_atk", skillList = skills,
		});
		Skill<DamageSkill>(s, skills[0], 1, TargetType.single, SkillType.damage, SkillRange.melee, 10, 0, 12, 60);
		Skill<MultiDamageSkill>(s, skills[1], 3, TargetType.multi, SkillType.damage, SkillRange.groupedRanged, 25, 1, 8, 40);
		Skill<Heal>(s, skills[2], 5, TargetType.single, SkillType.heal, SkillRange.stationary, 20, 2, 20, 0, 10);
		Skill<MultiDamageSkill>(s, skills[3], 7, TargetType.multi, SkillType.damage, SkillRange.groupedMelee, 40, 2, 20, 80);
		s.Pooled<T>(name, 1, m => {
			m.gameObject.AddComponent<BoxCollider>();
			m.monsterSprite = Obj<UISprite>("monster", m.gameObject);
			m.monsterSprite.gameObject.AddComponent<DefaultPosition>();
			m.captureButton = Obj<MonsterCapture>("Capture", m.gameObject).gameObject;
			m.captureButton.AddComponent<BoxCollider>();
			Obj<UISprite>("Icon", m.captureButton).spriteName = "button-capture";
		});
	}

	/// <summary>A skill's sheet row and its pooled prefab carrying the skill class T.</summary>
	static void Skill<T>(Sheets s, string name, int level, TargetType target, SkillType type, SkillRange range, int cost, int cooldown, int damage, float strFactor, float hpFactor = 0) where T : SkillBase
	{
		s.Skill(new SkillSheet {
			name = name, soundClip = "", targetType = target, skillType = type, skillRange = range,
			levelUnlocked = level, cost = cost, cooldown = cooldown, expRewardWhenUsed = 5, skillDamage = damage,
			strFactor = strFactor, hpFactor = hpFactor, skillCrit = 5, skillBuff = new SkillBuff(), statusAilment = StatusAilment.none,
		});
		s.Pooled<T>(name, 1);
	}

	/// <summary>An effect's selection ring: a scale tween on a child sprite that reports to the effect.</summary>
	static UITweener Tween(GameObject effect)
	{
		var tween = Obj<UISprite>("Ring", effect).gameObject.AddComponent<TweenScale>();
		tween.from = Vector3.one;
		tween.to = new Vector3(1.2f, 1.2f, 1f);
		tween.duration = 0.3f;
		tween.eventReceiver = effect;
		tween.enabled = false;
		return tween;
	}

	static ParticleSystem Particles(GameObject effect, float duration)
	{
		var particles = Obj<ParticleSystem>("Particles", effect);
		particles.duration = duration;
		return particles;
	}
}
