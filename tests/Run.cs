// Tests drive the game through the scene the example builds. The engine's state is static, so
// tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the game on a prefs folder of its own; Next starts a later run on the same folder.</summary>
public sealed class Run
{
	public readonly string Prefs;
	public readonly StringWriter Output = new StringWriter();
	public Host Host { get; private set; }

	public Run(string prefs = null)
	{
		Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "engkanto-test-" + Guid.NewGuid().ToString("N"));
		Host = new Host(Prefs, Output);
	}

	public Run Next() { return new Run(Prefs); }

	/// <summary>Past the loading bar and the start button, on the page the start opens.</summary>
	public Run Started()
	{
		Host.Wait(2);
		Host.Click("Menu/StartPage/Start");
		return this;
	}

	public MenuPage Page { get { return Menu.Manager.currPage; } }

	/// <summary>Into a battle as the party selection starts one, through the scene's BattleEntry:
	/// "MISSION NAME:LEVEL,..." (the mission's enemies and guests, the named engkantos owned).</summary>
	public Run Battle(string spec)
	{
		Host.Wait(2);
		Host.Send("BattleEntry", "Enter", spec);
		Host.Wait(1);
		return this;
	}

	public static MonsterBase[] Party { get { return CombatSetup.Manager.PlayerParty.ToArray(); } }

	public static MonsterBase[] Enemies { get { return CombatSetup.Manager.EnemyParty.ToArray(); } }

	public static string Text(string path) { return global::Host.Find(path).GetComponent<UILabel>().text; }

	public void NoErrors() { Assert.Empty(UnityEngine.Debug.Errors); }
}
