using System.Linq;
using UnityEngine;
using Xunit;
using static Run;

/// <summary>The skill classes cast by the creatures of Data.Skills in a battle against the level 2
/// duwende (middle) and manananggal (bottom) of luzon6, and the rules of their ailments and
/// modifiers.</summary>
public class SkillsTests
{
	static Run Battle(string party, Run run = null) { return (run ?? new Run()).Battle("luzon6 " + party); }

	/// <summary>Clicks the caster, its skill (0..3) and the target, then runs until the enemy's turn.</summary>
	static void Cast(Run run, MonsterBase caster, int skill, MonsterBase target)
	{
		run.Host.Click(Host.PathOf(caster.transform));
		run.Host.Click("Battle/UI/Lower/Skill" + (skill + 1));
		run.Host.Click(Host.PathOf(target.transform));
		for (int i = 0; i < 150 && Combat.Manager.currentTurn == Affiliation.player; i++) run.Host.Frames(1);
	}

	/// <summary>Runs until the player's turn, then the player passes: runs until the enemy's turn.</summary>
	static void Pass(Run run)
	{
		for (int i = 0; i < 150 && Combat.Manager.currentTurn == Affiliation.enemy; i++) run.Host.Frames(1);
		run.Host.Click("Battle/UI/Upper/Pause");
		run.Host.Click("Battle/UI/Pause/Pass");
		for (int i = 0; i < 150 && Combat.Manager.currentTurn == Affiliation.player; i++) run.Host.Frames(1);
	}

	static SkillSheet Row(string skill) { return Skills.Manager.skillSheet.Single(s => s.name == skill); }

	/// <summary>Puts a modifier (or, with a sure roll, an ailment) from the pool on the holder, as the
	/// skills do; the kinds that no skill requests by name are pooled first.</summary>
	static GameObject Put(string kind, string skill, MonsterBase caster, MonsterBase holder)
	{
		System.Type type = typeof(Game).Assembly.GetType(kind);
		if (!MainGame.Sheets.Pool.Any(p => p.resourceName == kind))
		{
			Player.BeginScene();
			typeof(Sheets).GetMethod("Pooled").MakeGenericMethod(type).Invoke(MainGame.Sheets, new object[] { kind, 1, null });
			Player.EndScene();
		}
		GameObject go = Resource.Manager.RequestObject(kind, holder.transform, string.Empty, true);
		if (go.GetComponent(type) is SkillModifierBase modifier) modifier.Initializer(skill, caster, holder);
		else { Row(skill).statusAilmentChance = 100; go.GetComponent<StatusEffectBase>().Initializer(skill, caster, holder); }
		return go;
	}

	static SkillModifierBase[] Held(MonsterBase mb, System.Type type)
	{
		return Object.FindObjectsOfType(type).Cast<SkillModifierBase>().Where(m => m.target == mb).ToArray();
	}

	static bool Busy(string effect) { return Resource.Manager.resourceData.Single(d => d.resourceName == effect).cacheData.Any(c => c.isAssigned); }

	/// <summary>Each single damage skill hits the clicked enemy only, through its effect (back in the
	/// pool after), and the turn passes once.</summary>
	[Theory]
	[InlineData("apolaki", 0, "SlashSprite")] // SlashDamage
	[InlineData("mayari", 0, "GenericHitEffect")] // RainbowArrow
	[InlineData("bakunawa", 0, "BakunawaLazerEffect")] // BakunawaWaterBeam
	[InlineData("bakunawa", 2, "FlashEffect")] // AttackAndBuff
	[InlineData("minokawa", 0, null)] // SingleStun
	[InlineData("diwata", 0, "EarthSpiritEffect")] // EarthSpirit
	[InlineData("diwata", 1, "SaplingBombEffect")] // SaplingBomb
	[InlineData("siyokoy", 0, "LazerEffect")] // ElementalShot
	[InlineData("siyokoy", 2, null)] // SingleSlow
	[InlineData("batibat", 0, "CurseEffect")] // SingleCurse
	[InlineData("balbal", 0, "BurnEffect")] // FireSlash
	[InlineData("balbal", 2, "BurnEffect")] // SingleBurn
	[InlineData("sarangay", 0, "GroundEffect")] // GroundBreakSkill
	public void SingleDamageSkillsHitTheClickedEnemy(string creature, int skill, string effect)
	{
		var run = Battle(creature + ":7");
		MonsterBase target = Enemies[0], other = Enemies[1];
		Cast(run, Party[0], skill, target);
		Assert.True(target.HP < target.BaseHP);
		Assert.Equal(other.BaseHP, other.HP);
		Assert.Equal(1, Combat.Manager.turnCount);
		Assert.True(effect == null || !Busy(effect), effect + " kept");
		run.NoErrors();
	}

	/// <summary>Each multi damage skill hits every enemy (victorious fury: three random picks), through
	/// its effects, and the turn passes once.</summary>
	[Theory]
	[InlineData("apolaki", 3, "SlashSprite")] // VictoriousFury
	[InlineData("mayari", 1, "LunarLightEffect")] // LucentLight
	[InlineData("mayari", 3, "HolyFireEffect")] // HolyFire
	[InlineData("bakunawa", 1, "CurseEffect,GrowlEffect")] // Growl
	[InlineData("bakunawa", 3, "CurseEffect")] // MultiCurse
	[InlineData("minokawa", 3, "LightningEffect")] // StormFury
	[InlineData("siyokoy", 1, "GenericHitEffect")] // MultiStun
	[InlineData("siyokoy", 3, "GenericHitEffect")] // MultiSlow
	[InlineData("batibat", 1, "BatibatNightmareEffect")] // Nightmare
	[InlineData("sigbin", 0, null)] // MultiBleed
	[InlineData("sigbin", 1, "GenericHitEffect")] // SpectralArrow
	[InlineData("balbal", 1, "HellFireEffect")] // HellFire
	[InlineData("balbal", 3, "BurnEffect")] // MultiBurn
	[InlineData("sarangay", 1, "GenericHitEffectRandom")] // GreatStampede
	[InlineData("sarangay", 2, "GroundEffect")] // MultiGroundBreakSkill
	public void MultiDamageSkillsHitEveryEnemy(string creature, int skill, string effect)
	{
		var run = Battle(creature + ":7");
		Cast(run, Party[0], skill, Enemies[1]);
		if (creature == "apolaki") Assert.True(Enemies.Sum(m => m.BaseHP - m.HP) > 0);
		else Assert.All(Enemies, m => Assert.True(m.HP < m.BaseHP));
		Assert.Equal(1, Combat.Manager.turnCount);
		Assert.True(effect == null || !effect.Split(',').Any(Busy), effect + " kept");
		run.NoErrors();
	}

	static SkillSheet Skill(MonsterBase caster, int skill) { return Row(Skills.Manager.SortSkillsByLevel(caster.SkillList)[skill]); }

	/// <summary>A list shorter than the four slots still goes into the slots of its unlock levels.</summary>
	[Fact]
	public void AShortSkillListSortsIntoItsSlots()
	{
		new Run();
		string[] skills = Monster.Manager.monSheet[Monster.Manager.MonsterInfo("bakunawa")].skillList;
		string[] sorted = Skills.Manager.SortSkillsByLevel(new[] { skills[3], skills[0] });
		Assert.Equal(new[] { skills[0], null, null, skills[3] }, sorted);
	}

	/// <summary>The heals give the clicked ally (or every ally) a flat amount or a share of its HP.</summary>
	[Theory]
	[InlineData("sari", 2, true)] // ItemHeal
	[InlineData("sari", 3, false)] // MultiHeal
	[InlineData("sigbin", 3, true)] // ItemMultiHeal
	public void HealsRestoreTheirAmount(string creature, int skill, bool share)
	{
		var run = Battle(creature + ":7,kapre:7");
		MonsterBase caster = Party[0], kapre = Party[1];
		kapre.HP -= 100;
		float hp = kapre.HP, amount = Skill(caster, skill).skillDamage;
		Cast(run, caster, skill, kapre);
		Assert.Equal(hp + (share ? Mathf.Round(kapre.BaseHP * amount / 100) : amount), kapre.HP);
		run.NoErrors();
	}

	/// <summary>Antidote takes the poison, ointment every burn, cure all every ailment (and makes the
	/// ally immune for its turns).</summary>
	[Theory]
	[InlineData("sari", 0, "Poison")] // Antidote
	[InlineData("sari", 1, "Burn,Burn")] // Ointment
	[InlineData("diwata", 2, "Poison,Burn,Bleed")] // CureAll
	public void CleansesTakeTheirAilments(string creature, int skill, string ailments)
	{
		var run = Battle(creature + ":7,kapre:7");
		MonsterBase caster = Party[0], kapre = Party[1];
		foreach (string a in ailments.Split(',')) Put(a, a == "Poison" ? "diwata_saplingBomb" : a == "Burn" ? "balbal_fireSlash" : "apolaki_slash", Enemies[0], kapre);
		Assert.Equal(ailments.Split(',').Length, kapre.GetStatusEffects.Count);
		Cast(run, caster, skill, kapre);
		Assert.Empty(kapre.GetStatusEffects);
		Assert.Equal(creature == "diwata", kapre.StatusImmunity);
		run.NoErrors();
	}

	/// <summary>Each buff puts its modifier on its target (the caster, the clicked ally or every
	/// ally); the modifier goes when its turns run out.</summary>
	[Theory]
	[InlineData("apolaki", 1, typeof(Charge), true)] // SolarCharge
	[InlineData("apolaki", 2, typeof(StrModifier), false)] // WarCry
	[InlineData("mayari", 2, typeof(AgiModifier), false)] // MajesticRadiance
	[InlineData("minokawa", 1, typeof(AbsorbShield), false)] // AbsorbSpellShield
	[InlineData("minokawa", 2, typeof(ReflectShield), false)] // ReflectSpellShield
	[InlineData("diwata", 3, typeof(AbsorbShield), false)] // MultiAbsorbSpellShield
	[InlineData("batibat", 2, typeof(Lifesteal), true)] // LifestealBuff
	[InlineData("sigbin", 2, typeof(AgiModifier), false)] // RapidDash
	[InlineData("bakunawa", 2, typeof(StrModifier), true)] // AttackAndBuff
	[InlineData("diwata", 2, typeof(StatusImmunity), false)] // CureAll
	public void BuffsHoldTheirModifierForItsTurns(string creature, int skill, System.Type modifier, bool self)
	{
		var run = Battle(creature + ":7,kapre:7");
		MonsterBase caster = Party[0], holder = self ? caster : Party[1];
		Cast(run, caster, skill, creature == "bakunawa" ? Enemies[0] : holder);
		Pass(run);
		Assert.Single(Held(holder, modifier));
		Pass(run);
		Assert.Empty(Held(holder, modifier));
		run.NoErrors();
	}

	/// <summary>A hit rolls its skill's ailment on the target: held with a sure chance, not with none.</summary>
	[Theory]
	[InlineData("apolaki", 0, StatusAilment.bleed)]
	[InlineData("balbal", 0, StatusAilment.burn)]
	[InlineData("minokawa", 0, StatusAilment.stun)]
	[InlineData("diwata", 1, StatusAilment.poison)]
	[InlineData("batibat", 3, StatusAilment.taunt)]
	[InlineData("batibat", 0, StatusAilment.curse)]
	[InlineData("siyokoy", 2, StatusAilment.slow)]
	public void HitsRollTheirAilment(string creature, int skill, StatusAilment ailment)
	{
		foreach (int chance in new[] { 0, 100 })
		{
			var run = Battle(creature + ":7");
			MonsterBase target = Enemies[0];
			float str = target.STR, agi = target.AGI;
			Skill(Party[0], skill).statusAilmentChance = chance;
			Cast(run, Party[0], skill, target);
			Assert.Equal(chance > 0, target.CheckStatusEffect(ailment));
			if (chance == 0) Assert.Equal((str, agi, 0f), (target.STR, target.AGI, target.spCostBuffer));
			run.NoErrors();
		}
	}

	/// <summary>An ailment on the duwende (88 HP, 64 SP) acts on the enemy's turns only (the damage
	/// of each, read as the turn starts) and goes after its turns, or with its holder (the poison's
	/// fourth tick takes the last 28 HP); the player passes.</summary>
	[Theory]
	[InlineData("Bleed", "apolaki_slash", "4,4,4")]
	[InlineData("Burn", "balbal_fireSlash", "3,3,3")]
	[InlineData("Stun", "minokawa_peck", "2")]
	[InlineData("Poison", "diwata_saplingBomb", "10,20,30,28")]
	[InlineData("Curse", "batibat_smother", "0,0,0,0,0")]
	public void AnAilmentActsOnItsHoldersTurnsUntilItExpires(string effect, string skill, string ticks)
	{
		var run = Battle("kapre:7");
		MonsterBase holder = Enemies[0];
		StatusEffectBase e = Put(effect, skill, Party[0], holder).GetComponent<StatusEffectBase>();
		var taken = new System.Collections.Generic.List<float>();
		while (holder.GetStatusEffects.Contains(e) && taken.Count < 12)
		{
			float hp = holder.HP;
			Pass(run);
			if (holder.GetStatusEffects.Contains(e) || holder.isDead) taken.Add(hp - holder.HP);
		}
		Assert.Equal(ticks, string.Join(",", taken));
		run.NoErrors();
	}

	/// <summary>An ailment rolled on a unit that holds one already (a bleed, over the ailment's cap)
	/// is not taken and leaves nothing behind, though its pooled object served before.</summary>
	[Theory]
	[InlineData("Curse", "batibat_smother")]
	[InlineData("Slow", "siyokoy_spear")]
	[InlineData("Taunt", "batibat_dread")]
	[InlineData("Stun", "minokawa_peck")]
	public void AnAilmentOverItsCapIsNotTaken(string kind, string skill)
	{
		var run = Battle("kapre:7");
		MonsterBase holder = Enemies[0];
		var stats = (holder.STR, holder.AGI, holder.spCostBuffer);
		GameObject go = Put(kind, skill, Party[0], holder);
		for (int i = 0; i < 12 && go.activeSelf; i++) Pass(run);
		Put("Bleed", "apolaki_slash", Party[0], holder);
		Assert.Same(go, Put(kind, skill, Party[0], holder));
		Assert.False(go.activeSelf);
		float hp = holder.HP;
		for (int i = 0; i < 8; i++) Pass(run);
		Assert.Equal((stats, hp - 12), ((holder.STR, holder.AGI, holder.spCostBuffer), holder.HP));
		run.NoErrors();
	}

	/// <summary>A stat buff or ailment changes its holder's stat by its share and gives back exactly
	/// what it took when its turns run out (Weaken and SmokeSlow, which no skill requests, put on
	/// directly).</summary>
	[Theory]
	[InlineData("StrModifier", "apolaki_warCry", 1.25f, 1f)]
	[InlineData("AgiModifier", "sigbin_rapidDash", 1f, 1.3f)]
	[InlineData("Weaken", "apolaki_warCry", 0.9f, 1f)]
	[InlineData("Curse", "batibat_smother", 0.8f, 1f)]
	[InlineData("Slow", "siyokoy_spear", 1f, 0.8f)]
	[InlineData("SmokeSlow", "siyokoy_riptide", 1f, 0.88f)]
	public void AStatChangeIsGivenBackWhenItsTurnsRunOut(string kind, string skill, float str, float agi)
	{
		var run = Battle("kapre:7");
		MonsterBase holder = Enemies[0];
		float STR = holder.STR, AGI = holder.AGI;
		GameObject go = Put(kind, skill, Party[0], holder);
		Assert.InRange(holder.STR, STR * str - 1, STR * str + 1);
		Assert.InRange(holder.AGI, AGI * agi - 1, AGI * agi + 1);
		for (int i = 0; i < 8 && go.activeSelf; i++) Pass(run);
		Assert.False(go.activeSelf);
		Assert.Equal((STR, AGI), (holder.STR, holder.AGI));
		run.NoErrors();
	}

	/// <summary>A shield takes its share of each hit on its holder: absorb 40% (30 of 50 through),
	/// reflect 30% (15 back to the attacker, 35 through); the base shield lets all through.</summary>
	[Theory]
	[InlineData("AbsorbShield", "minokawa_steelShield", 30, 0)]
	[InlineData("ReflectShield", "minokawa_mirrorWing", 35, 15)]
	[InlineData("Shield", "minokawa_steelShield", 50, 0)]
	public void AShieldTakesItsShareOfAHit(string kind, string skill, float taken, float back)
	{
		var run = Battle("minokawa:7,kapre:7");
		MonsterBase minokawa = Party[0], kapre = Party[1];
		foreach (MonsterBase m in Party) m.STR = m.AGI = 0;
		Put(kind, skill, minokawa, kapre);
		float hp = kapre.HP, own = minokawa.HP;
		Assert.True(kapre.TakeDamage(50, ElementAffinity.none, minokawa, false));
		Assert.Equal((taken, back), (hp - kapre.HP, own - minokawa.HP));
		run.NoErrors();
	}

	/// <summary>A charge adds its share to its holder's next hit, once: 50% (solar charge's sheet),
	/// 150% (Apolaki's), 30% (Santelmo's); lifesteal adds nothing and the buff's caster recovers the hit.</summary>
	[Theory]
	[InlineData("Charge", "apolaki_solarCharge", 20)]
	[InlineData("ApolakiCharge", "apolaki_solarCharge", 60)]
	[InlineData("SantelmoCharge", "apolaki_solarCharge", 12)]
	[InlineData("Lifesteal", "batibat_leech", 0)]
	public void AChargeAddsItsShareToTheNextHitOnce(string kind, string skill, float boost)
	{
		var run = Battle("apolaki:7,kapre:7");
		MonsterBase caster = Party[0], holder = Party[1];
		caster.HP -= 50;
		float hp = caster.HP;
		Put(kind, skill, caster, holder);
		Assert.Equal(boost, holder.GetBoostCallback(40));
		Assert.Equal(0, holder.GetBoostCallback(40));
		Assert.Equal(kind == "Lifesteal" ? hp + 40 : hp, caster.HP);
		run.NoErrors();
	}

	/// <summary>The capture scroll (sarangay's snare) deals nothing and opens the capture's slot
	/// machine on its target; the turn waits for the capture.</summary>
	[Fact]
	public void TheCaptureScrollStartsACapture()
	{
		var run = Battle("sarangay:7");
		MonsterBase target = Enemies[1];
		run.Host.Click(Host.PathOf(Party[0].transform));
		run.Host.Click("Battle/UI/Lower/Skill4");
		run.Host.Click(Host.PathOf(target.transform));
		run.Host.Wait(2);
		Assert.True(Host.Find("Battle/UI/SlotMachine").activeSelf);
		Assert.Equal(target.BaseHP, target.HP);
		Assert.Equal(Affiliation.player, Combat.Manager.currentTurn);
		run.NoErrors();
	}
}
