// The inspector data of the run: creatures, skills, items, missions, texts, sound tracks and the
// pool's prefabs, with plain numbers. Each area adds what its runs use in its own file
// (Data.*.cs), through its own hook below.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static SceneKit;

public class Sheets
{
	public readonly List<ResourceData> Pool = new List<ResourceData>();
	public readonly List<MonsterSheet> Monsters = new List<MonsterSheet>();
	public readonly List<SkillSheet> Skills = new List<SkillSheet>();
	public readonly List<ItemSheet> Items = new List<ItemSheet>();
	public readonly List<MissionSheet> Luzon = new List<MissionSheet>();
	public readonly List<MissionSheet> Visayas = new List<MissionSheet>();
	public readonly List<MissionSheet> Mindanao = new List<MissionSheet>();
	public readonly List<string> Texts = new List<string> { "Fonts = Ampersand" };
	public readonly List<Soundtracks> Tracks = new List<Soundtracks>();

	/// <summary>A pool entry whose prefab is a blank object carrying T (set up by setup), registered
	/// under "Pool/" + name. An entry already there is kept.</summary>
	public void Pooled<T>(string name, int count = 1, System.Action<T> setup = null) where T : Component
	{
		if (Pool.Any(p => p.resourceName == name)) return;
		Prefab<T>("Pool/" + name, setup);
		Pool.Add(new ResourceData(name) { resourcePath = "Pool/", resourceCount = count });
	}

	public void Monster(MonsterSheet row) { if (!Monsters.Any(m => m.name == row.name)) Monsters.Add(row); }

	public void Skill(SkillSheet row) { if (!Skills.Any(s => s.name == row.name)) Skills.Add(row); }

	public void Item(ItemSheet row) { if (!Items.Any(i => i.itemName == row.itemName)) Items.Add(row); }

	public void Text(string key, string value) { Texts.Add(key + " = " + value); }

	public void Track(string name, TrackType type, float seconds, bool loop = false)
	{
		if (Tracks.Any(t => t.trackName == name)) return;
		Tracks.Add(new Soundtracks { trackName = name, trackType = type, isLoop = loop, audioClip = AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false) });
	}
}

public static partial class Data
{
	public static Sheets Build()
	{
		var s = new Sheets();
		s.Pooled<AudioSource>("track", 2, a => a.gameObject.AddComponent<TrackListener>());
		for (int i = 1; i <= 14; i++) s.Text("IntroText" + i, "Intro page " + i);
		foreach (string bgm in new[] { "MainMenuBGM", "BattleBGM", "Victory", "Defeat" }) s.Track(bgm, TrackType.BGM, 60f, true);
		Missions(s.Luzon, "luzon", "2,0,0,0,0,0,4,0,0,4,4,0,4,4,0,4,0,4,0,4,0,0,4,4,0,4,4,0,4,0,4,0,4,0,4,8,4,4,4,4");
		Missions(s.Visayas, "visayas", "2,4,0,4,0,4,0,4,4,0,4,4,0,4,4,0,0,0,0,0,4,0,4,0,4,4,0,4,0,4,0,0,4,4,0,4,4,0,4,8");
		Missions(s.Mindanao, "mindanao", "2,4,4,0,4,0,4,4,0,4,0,4,0,4,0,4,0,4,0,0,4,0,4,0,4,4,0,4,0,4,4,0,0,4,0,4,0,4,0,8");
		Battle(s);
		Skills(s);
		Items(s);
		Gallery(s);
		Menus(s);
		Shop(s);
		Story(s);
		return s;
	}

	/// <summary>The creatures of the run: the starters, the tutorials' creatures and a few enemies.
	/// Their sheets and skills are the battle's data.</summary>
	public static readonly string[] Creatures = { "kapre", "tikbalang", "sirena", "santelmo", "aswang", "anitun", "duwende", "manananggal" };

	static readonly string[] Enemies = { "aswang", "duwende", "manananggal", "tikbalang" };

	/// <summary>A region's missions, one for each status of the region's default progress: the
	/// pins are named region + number ("luzon1"). Main missions form groups 1, 2, 3...; a side
	/// mission opens with the main mission before it, the boss after the last main mission.</summary>
	static void Missions(List<MissionSheet> list, string region, string progress)
	{
		int mains = 0;
		string[] codes = progress.Split(',');
		for (int i = 0; i < codes.Length; i++)
		{
			var status = (StageStatus)int.Parse(codes[i]);
			if (status < StageStatus.sidelocked) mains++;
			int n = list.Count;
			list.Add(new MissionSheet {
				missionTitle = region + (i + 1),
				groupUnlocked = status >= StageStatus.bosslocked ? mains + 1 : Mathf.Max(1, mains),
				status = status,
				goldReward = 50 + 10 * i,
				expReward = 40 + 10 * i,
				description = region + (i + 1) + "_desc",
				background = "Forest",
				aiDifficulty = 1f,
				enemyParty = new EnemyPartyList { middle = Enemies[n % Enemies.Length], bottom = i % 3 == 2 ? Enemies[(n + 1) % Enemies.Length] : "", top = "", middleLevel = 1 + i / 4, bottomLevel = 1 + i / 4 },
				guestParty = new GuestPartyList { middle = "", bottom = "", top = "" },
			});
		}
	}

	static partial void Battle(Sheets s);
	static partial void Skills(Sheets s);
	static partial void Items(Sheets s);
	static partial void Menus(Sheets s);
	static partial void Shop(Sheets s);
	static partial void Gallery(Sheets s);
	static partial void Story(Sheets s);

	public static List<InAppProduct> Products()
	{
		return new List<InAppProduct> {
			new InAppProduct { productId = "folkstones_small", FolkstonesPurchaseDisplay = "$0.99", FolkstonesValue = 100 },
			new InAppProduct { productId = "folkstones_medium", FolkstonesPurchaseDisplay = "$4.99", FolkstonesValue = 600 },
			new InAppProduct { productId = "folkstones_large", FolkstonesPurchaseDisplay = "$9.99", FolkstonesValue = 1300 },
		};
	}
}
