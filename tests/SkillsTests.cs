using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The skill classes cast by the creatures of Data.Skills in a battle against the level 1
/// manananggal (middle) and tikbalang (bottom) of luzon3, and the rules of their ailments and
/// modifiers.</summary>
public class SkillsTests
{
	static Run Battle(string party, string mission = "luzon3")
	{
		var run = new Run();
		run.Host.Wait(2);
		run.Host.Send("BattleEntry", "Enter", mission + " " + party);
		run.Host.Wait(1);
		return run;
	}

	static MonsterBase[] Party { get { return CombatSetup.Manager.PlayerParty.ToArray(); } }

	static MonsterBase[] Enemies { get { return CombatSetup.Manager.EnemyParty.ToArray(); } }

	/// <summary>Clicks the caster, its skill (0..3) and the target, then runs until the enemy's turn.</summary>
	static void Cast(Run run, MonsterBase caster, int skill, MonsterBase target)
	{
		run.Host.Click(Host.PathOf(caster.transform));
		run.Host.Click("Battle/UI/Lower/Skill" + (skill + 1));
		run.Host.Click(Host.PathOf(target.transform));
		for (int i = 0; i < 150 && Combat.Manager.currentTurn == Affiliation.player; i++) run.Host.Frames(1);
	}

	/// <summary>The player passes; runs until the enemy has acted and the player's turn is back.</summary>
	static void Pass(Run run)
	{
		run.Host.Click("Battle/UI/Upper/Pause");
		run.Host.Click("Battle/UI/Pause/Pass");
		run.Host.Frames(2);
		for (int i = 0; i < 150 && Combat.Manager.currentTurn == Affiliation.enemy; i++) run.Host.Frames(1);
		run.Host.Frames(2);
	}

	static SkillSheet Row(string skill) { return Skills.Manager.skillSheet.Single(s => s.name == skill); }

	/// <summary>Puts the ailment of a skill's row on the target, as the skill's hit does, with a sure roll.</summary>
	static StatusEffectBase Afflict(string effect, string skill, MonsterBase caster, MonsterBase target)
	{
		Row(skill).statusAilmentChance = 100;
		var e = Resource.Manager.RequestObject(effect, target.transform, string.Empty, true).GetComponent<StatusEffectBase>();
		e.Initializer(skill, caster, target);
		return e;
	}

	static T[] Held<T>(MonsterBase mb) where T : SkillModifierBase
	{
		return Object.FindObjectsOfType(typeof(T)).Cast<T>().Where(m => m.target == mb).ToArray();
	}

	static bool Busy(string effect) { return Resource.Manager.resourceData.Single(d => d.resourceName == effect).cacheData.Any(c => c.isAssigned); }

	/// <summary>Each single damage skill hits the clicked enemy only, through its effect (back in the
	/// pool after), and the turn passes once.</summary>
	[Theory]
	[InlineData("apolaki", 0, "SlashSprite")]
	[InlineData("mayari", 0, "GenericHitEffect")]
	[InlineData("bakunawa", 0, "BakunawaLazerEffect")]
	[InlineData("bakunawa", 2, "FlashEffect")]
	[InlineData("minokawa", 0, null)]
	[InlineData("diwata", 0, "EarthSpiritEffect")]
	[InlineData("diwata", 1, "SaplingBombEffect")]
	[InlineData("siyokoy", 0, "LazerEffect")]
	[InlineData("siyokoy", 2, null)]
	[InlineData("batibat", 0, "CurseEffect")]
	[InlineData("balbal", 0, "BurnEffect")]
	[InlineData("balbal", 2, "BurnEffect")]
	[InlineData("sarangay", 0, "GroundEffect")]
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
	[InlineData("apolaki", 3, "SlashSprite")]
	[InlineData("mayari", 1, "LunarLightEffect")]
	[InlineData("mayari", 3, "HolyFireEffect")]
	[InlineData("bakunawa", 1, "CurseEffect")]
	[InlineData("bakunawa", 3, "CurseEffect")]
	[InlineData("minokawa", 3, "LightningEffect")]
	[InlineData("siyokoy", 1, "GenericHitEffect")]
	[InlineData("siyokoy", 3, "GenericHitEffect")]
	[InlineData("batibat", 1, "BatibatNightmareEffect")]
	[InlineData("sigbin", 0, null)]
	[InlineData("sigbin", 1, "GenericHitEffect")]
	[InlineData("balbal", 1, "HellFireEffect")]
	[InlineData("balbal", 3, "BurnEffect")]
	[InlineData("sarangay", 1, "GenericHitEffectRandom")]
	[InlineData("sarangay", 2, "GroundEffect")]
	public void MultiDamageSkillsHitEveryEnemy(string creature, int skill, string effect)
	{
		var run = Battle(creature + ":7");
		Cast(run, Party[0], skill, Enemies[1]);
		if (creature == "apolaki") Assert.True(Enemies.Sum(m => m.BaseHP - m.HP) > 0);
		else Assert.All(Enemies, m => Assert.True(m.HP < m.BaseHP));
		Assert.Equal(1, Combat.Manager.turnCount);
		Assert.True(effect == null || !Busy(effect), effect + " kept");
		run.NoErrors();
	}
}
