/*
 * Tests that drive whole battles through the Run harness: each starts a battle from a "MISSION
 * PARTY" spec, clicks UI paths and creatures through run.Host, and moves time on with Wait
 * (seconds) or Frames. They then check state on the Combat, Game, MonsterCollection and SaveData
 * managers and read labels with Text. Party and Enemies come from the static Run import and are
 * read again after each step, since they shrink as units fall. Most tests end with run.NoErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Run;

public class BattleTests
{
	/// <summary>A run that enters a battle the way the host's BattleEntry does: "MISSION PARTY".</summary>
	static Run Battle(string spec, Run run = null) { return (run ?? new Run()).Battle(spec); }

	/// <summary>Clicks a caster and a skill (0..3); a target too, when given.</summary>
	static void Act(Run run, MonsterBase caster, int skill, MonsterBase target = null)
	{
		// The order matters: the caster first, then its skill button (index 0 is button Skill1),
		// then the target. With no target the skill is left waiting, so targeting state can be
		// inspected.
		run.Host.Click(Host.PathOf(caster.transform));
		run.Host.Click("Battle/UI/Lower/Skill" + (skill + 1));
		if (target != null) run.Host.Click(Host.PathOf(target.transform));
	}

	static void PassUntilDefeat(Run run)
	{
		// Passes turn after turn until the party is gone, capped at 20 passes so a party that
		// never falls cannot hang the run; each pass waits 3 seconds for the enemy turn, and the
		// last second lets the defeat panel open.
		for (int i = 0; i < 20 && Party.Length > 0; i++)
		{
			run.Host.Click("Battle/UI/Upper/Pause");
			run.Host.Click("Battle/UI/Pause/Pass");
			run.Host.Wait(3);
		}
		run.Host.Wait(1);
	}

	[Fact]
	public void BattleFromStartToVictoryPaysGoldAndExp()
	{
		var run = new Run();
		// Pin 5 of luzon (index 4) is seeded as the current main mission before the battle, so
		// that winning it changes the saved progress checked at the end.
		int[] progress = SaveData.Manager.LoadRegionProgress("luzon");
		progress[4] = (int)StageStatus.maincurrent;
		SecurePrefs.SetString("luzon_progress", string.Join(",", progress));
		Battle("luzon5 kapre:5,sirena:5", run);
		MonsterSheet kapreSheet = MonsterCollection.Manager.monSheet[0];
		// The assertions below expect each party member to gain 40 of the 80 exp shown. Sirena
		// goes from 2000 to 2040, and kapre goes from 2495 to 2535, which must reach level 6.
		kapreSheet.currentXP = 2495;
		MonsterBase kapre = Party[0], sirena = Party[1], aswang = Enemies.Single();
		Assert.Equal(new[] { "kapre", "sirena" }, Party.Select(m => m.monstername));
		Assert.Equal(kapreSheet.HP(5), kapre.BaseHP);
		// The enemy's HP is its sheet's level-2 HP scaled by the mission's aiDifficulty.
		Assert.Equal(Monster.Manager.monSheet[Monster.Manager.MonsterInfo("aswang")].HP(2) * Mission.Manager.aiDifficulty, aswang.HP);
		Assert.Equal(Affiliation.player, Combat.Manager.currentTurn);

		Act(run, kapre, 0, aswang);
		run.Host.Wait(1.5f);
		// The first blow must land and must not kill, so the damage lies between 1 and BaseHP-1.
		// The floating text shows it between the "[FFFFFF]" and "[-]" tags.
		float hit = aswang.BaseHP - aswang.HP;
		Assert.InRange(hit, 1, aswang.BaseHP - 1);
		Assert.Equal("[FFFFFF]" + hit + "[-]", aswang.GetComponentInChildren<FloatingText>().label.text);
		run.Host.Wait(2);
		// Two more seconds cover the enemy's reply, which must have hurt one of the two, and hand
		// the turn back to the player.
		Assert.True(kapre.HP < kapre.BaseHP || sirena.HP < sirena.BaseHP);
		Assert.Equal(Affiliation.player, Combat.Manager.currentTurn);

		// Each pass acts with a member that has not yet attacked this turn. It is capped at 10
		// passes, and 3.5 seconds covers the action plus the enemy's answer.
		for (int i = 0; i < 10 && Enemies.Length > 0; i++)
		{
			Act(run, Party.First(m => !m.hasAttacked), 0, aswang);
			run.Host.Wait(3.5f);
		}
		// Six seconds let the victory panel move into place; a local position of zero means it has
		// arrived.
		run.Host.Wait(6);
		Assert.Equal(Vector3.zero, Host.Find("Battle/UI/Victory").transform.localPosition);
		Assert.Equal(90, Game.Manager.PlayerGold);
		Assert.Equal("90", Text("Battle/UI/Victory/Gold"));
		Assert.Equal("80", Text("Battle/UI/Victory/Exp"));
		Assert.Equal("LEVEL UP!", Text("Battle/UI/Victory/Slot1"));
		Assert.Equal(6, kapreSheet.currentLevel);
		Assert.Equal(2000 + 40, MonsterCollection.Manager.monSheet[1].currentXP);

		run.Host.Click("Battle/UI/Victory/Continue");
		run.Host.Wait(1);
		Assert.Equal(GameMap.missionMap, Game.Manager.gameMap);
		// Skip(4).Take(2) reads pins 5 and 6: the won mission and the one it opens.
		Assert.Equal(new[] { 3, 2 }, SaveData.Manager.LoadRegionProgress("luzon").Skip(4).Take(2));
		run.NoErrors();
	}

	/// <summary>After a turn the skill bar is reset: an empty slot selects nothing, so a click on a
	/// target then starts no action.</summary>
	[Fact]
	public void AnEmptySkillSlotSelectsNothing()
	{
		var run = Battle("luzon5 kapre:5");
		// Four seconds cover the player's hit and the enemy's reply, so the player's turn is back
		// when the bare Skill1 click follows without a caster.
		Act(run, Party[0], 0, Enemies[0]);
		run.Host.Wait(4);
		float hp = Enemies[0].HP;
		run.Host.Click("Battle/UI/Lower/Skill1");
		run.Host.Click(Host.PathOf(Enemies[0].transform));
		run.Host.Wait(2);
		Assert.Equal(CombatPhase.SelectCaster, Combat.Manager.phase);
		Assert.Equal(hp, Enemies[0].HP);
		run.NoErrors();
	}

	[Fact]
	public void DefeatRevivesForGoldOrLeavesTheFallenToTheirTimers()
	{
		// Level-1 units on luzon33 fall to the enemy while the player only passes.
		var run = Battle("luzon33 kapre:1,sirena:1");
		PassUntilDefeat(run);
		// Reviving costs 24 here; with no gold the click is refused, and the party stays empty and
		// the gold at 0.
		Assert.Equal("24", Text("Battle/UI/Defeat/Cost"));
		run.Host.Click("Battle/UI/Defeat/Revive");
		Assert.Empty(Party);
		Assert.Equal(0, Game.Manager.PlayerGold);

		// With 30 gold the revive goes through: 30 - 24 leaves 6, and both members return at full
		// HP on the player's turn.
		Game.Manager.PlayerGold = 30;
		run.Host.Click("Battle/UI/Defeat/Revive");
		run.Host.Wait(1);
		Assert.Equal(6, Game.Manager.PlayerGold);
		Assert.All(Party, m => Assert.Equal(m.BaseHP, m.HP));
		Assert.Equal(2, Party.Length);
		Assert.Equal(Affiliation.player, Combat.Manager.currentTurn);

		PassUntilDefeat(run);
		run.Host.Click("Battle/UI/Defeat/Leave");
		run.Host.Wait(1);
		Assert.Equal(GameMap.missionMap, Game.Manager.gameMap);
		// DeadProgress holds one record per fallen unit, separated by '|'. The empty piece after
		// the trailing separator is filtered out, leaving the two timers.
		Assert.Equal(2, SecurePrefs.GetString("DeadProgress").Split('|').Count(t => t.Length > 0));
		run.NoErrors();
	}

	[Fact]
	public void PausePassRestartAndQuit()
	{
		var run = Battle("luzon5 kapre:5,sirena:5");
		run.Host.Click("Battle/UI/Upper/Pause");
		// Pause stops time with timeScale 0, and Resume sets it back to 1.
		Assert.Equal(0, Time.timeScale);
		run.Host.Click("Battle/UI/Pause/Resume");
		Assert.Equal(1, Time.timeScale);

		run.Host.Click("Battle/UI/Upper/Pause");
		run.Host.Click("Battle/UI/Pause/Pass");
		Assert.False(Host.Find("Battle/UI/Pause").activeSelf);
		run.Host.Wait(3);
		// Pass ends the player's turn; after three seconds the enemy has acted, so turnCount is 2
		// and someone is hurt.
		Assert.Equal(2, Combat.Manager.turnCount);
		Assert.Contains(Party, m => m.HP < m.BaseHP);

		run.Host.Click("Battle/UI/Upper/Pause");
		run.Host.Click("Battle/UI/Pause/Restart");
		run.Host.Wait(1);
		// Restart resets the turn count to 0 and every unit on both sides to full HP.
		Assert.Equal(0, Combat.Manager.turnCount);
		Assert.All(Party.Concat(Enemies), m => Assert.Equal(m.BaseHP, m.HP));

		run.Host.Click("Battle/UI/Upper/Pause");
		run.Host.Click("Battle/UI/Pause/Quit");
		Assert.Equal(GameMap.missionMap, Game.Manager.gameMap);
		// Quit leaves the battle with timeScale back at 1, although the pause had set it to 0.
		Assert.Equal(1, Time.timeScale);
		run.NoErrors();
	}

	/// <summary>The aswang (fire) takes the same hit with the same rolls, by element: water beats fire
	/// (+25%), fire beats wind (-25%), earth is neutral.</summary>
	[Theory]
	[InlineData(ElementAffinity.earth, 0)]
	[InlineData(ElementAffinity.water, 10)]
	[InlineData(ElementAffinity.wind, -10)]
	public void ElementAddsOrTakesAQuarterOfTheHit(ElementAffinity element, float extra)
	{
		Battle("luzon5 kapre:5");
		MonsterBase aswang = Enemies[0], kapre = Party[0];
		float full = aswang.HP;
		// The same seed before both hits gives the same random rolls, so only the element changes
		// the damage. Plain damage with element none must land, since TakeDamage returns true.
		Random.seed = 3;
		Assert.True(aswang.TakeDamage(40, ElementAffinity.none, kapre, false));
		float plain = full - aswang.HP;
		aswang.HP = full;
		Random.seed = 3;
		aswang.TakeDamage(40, element, kapre, false);
		// The extra is a quarter of the 40 passed in: 40 × 0.25 = 10, added for water and taken
		// off for wind.
		Assert.Equal(plain + extra, full - aswang.HP);
	}

	[Fact]
	public void AnEvadedHitDealsNothing()
	{
		var run = Battle("luzon5 kapre:5");
		MonsterBase aswang = Enemies[0];
		// An AGI this high makes the hit an evasion. TakeDamage returns false, HP is untouched and
		// the label reads "EVADED".
		aswang.AGI = 10000;
		Assert.False(aswang.TakeDamage(40, ElementAffinity.water, Party[0], false));
		Assert.Equal(aswang.BaseHP, aswang.HP);
		Assert.Equal("EVADED", aswang.GetComponentInChildren<FloatingText>().label.text);
		run.NoErrors();
	}

	/// <summary>The player moves first; a unit that has acted rests on its side's next turn while its
	/// partner may act.</summary>
	[Fact]
	public void TurnsAlternateAndAUnitThatActedRests()
	{
		var run = Battle("luzon5 kapre:5,sirena:5");
		Assert.Equal(Affiliation.player, Combat.Manager.currentTurn);
		Assert.Equal(0, Combat.Manager.roundCount);
		MonsterBase kapre = Party[0], sirena = Party[1];
		Act(run, kapre, 0, Enemies[0]);
		// Steps single frames, at most 90, until the turn leaves the player, so turnCount can be
		// read right at the change (1).
		for (int i = 0; i < 90 && Combat.Manager.currentTurn == Affiliation.player; i++) run.Host.Frames(1);
		Assert.Equal(1, Combat.Manager.turnCount);
		run.Host.Wait(3);
		Assert.Equal(Affiliation.player, Combat.Manager.currentTurn);
		Assert.Equal(2, Combat.Manager.turnCount);
		// After the enemy's turn the count is 2, and one player turn plus one enemy turn make
		// roundCount 1.
		Assert.Equal(1, Combat.Manager.roundCount);

		run.Host.Click(Host.PathOf(kapre.transform));
		// Kapre acted last turn, so its first slot shows the blank "skillbox" sprite, while
		// sirena, who rested, shows her own skill.
		Assert.Equal("skillbox", Host.Find("Battle/UI/Lower/Skill1/Image").GetComponent<UISprite>().spriteName);
		run.Host.Click(Host.PathOf(sirena.transform));
		Assert.Equal("sirena_splash", Host.Find("Battle/UI/Lower/Skill1/Image").GetComponent<UISprite>().spriteName);
		run.NoErrors();
	}

	/// <summary>A single damage skill makes the enemies clickable and hits the one clicked; a multi
	/// damage skill registers every enemy and hits them all; a heal makes the own side clickable.</summary>
	[Theory]
	[InlineData(0, true, false, 1)]
	[InlineData(1, true, false, 2)]
	[InlineData(2, false, true, 0)]
	public void SkillsTargetTheirSide(int skill, bool enemies, bool party, int hit)
	{
		var run = Battle("luzon3 kapre:5,sirena:5");
		// No target is passed, so the skill stays selected and the clickable flags and the targets
		// list can be checked.
		Act(run, Party[0], skill);
		Assert.All(Enemies, m => Assert.Equal(enemies, m.isClickable));
		Assert.All(Party, m => Assert.Equal(party, m.isClickable));
		// Only skill 1 registers its targets in advance (every enemy); the others leave the list
		// empty.
		Assert.Equal(skill == 1 ? Enemies : new MonsterBase[0], Combat.Manager.targets);

		// Clicks the first unit of the clickable side; the row's hit count is 1 for a single blow,
		// 2 for a blow on all, and 0 for a heal.
		run.Host.Click(Host.PathOf((enemies ? Enemies : Party)[0].transform));
		run.Host.Wait(1.5f);
		Assert.Equal(hit, Enemies.Count(m => m.HP < m.BaseHP));
		run.NoErrors();
	}

	/// <summary>The creature classes that have their own attack or idle float: each spawns in the
	/// party, acts and is acted on; a float bobs over a second.</summary>
	[Theory]
	[InlineData(typeof(Apolaki))]
	[InlineData(typeof(Bakunawa))]
	[InlineData(typeof(Mayari))]
	[InlineData(typeof(Minokawa))]
	[InlineData(typeof(Diwata))]
	[InlineData(typeof(Siyokoy))]
	[InlineData(typeof(Anitun))]
	public void OtherCreatureClassesSpawnAndAct(System.Type creature)
	{
		// The class name in lower case is the creature's spec name, for example "apolaki:5".
		var run = Battle("luzon5 " + creature.Name.ToLower() + ":5,kapre:5");
		MonsterBase mb = Party[0], aswang = Enemies[0];
		Assert.IsType(creature, mb);
		Act(run, mb, 0, aswang);
		run.Host.Wait(3.5f);
		Assert.True(aswang.HP < aswang.BaseHP);
		Assert.Equal(2, Combat.Manager.turnCount);
		// Every position tween on the sprite must last one second.
		Assert.All(mb.monsterSprite.GetComponents<TweenPosition>(), t => Assert.Equal(1f, t.duration));
		run.NoErrors();
	}

	/// <summary>An attacker that dies on its own turn (its hit sent back by a mirror wing) hands the
	/// turn on, and the battle goes on.</summary>
	[Fact]
	public void AnAttackerKilledOnItsTurnHandsTheTurnOn()
	{
		var run = Battle("luzon6 minokawa:7,apolaki:7");
		MonsterBase minokawa = Party[0], duwende = Enemies[0];
		// Minokawa uses skill 2 on itself before the enemy turn.
		Act(run, minokawa, 2, minokawa);
		var ai = Object.FindObjectOfType<EnemyAIController>();
		// The rigs make the duwende attack minokawa. At 1 HP the duwende dies from its own hit
		// sent back, yet the turn still returns to the player.
		ai.RigEnemyAttacker(duwende);
		ai.RigDefender(minokawa);
		duwende.HP = 1;
		run.Host.Wait(5);
		Assert.True(duwende.isDead);
		Assert.Equal(Affiliation.player, Combat.Manager.currentTurn);

		// With the rig cleared, one more player action must bring the count to 4, so the turns
		// keep alternating after the death.
		ai.RigEnemyAttacker(null);
		Act(run, Party[1], 0, Enemies[0]);
		run.Host.Wait(5);
		Assert.Equal(4, Combat.Manager.turnCount);
		run.NoErrors();
	}
}
