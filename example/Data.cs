// The inspector data of the run: creatures, skills, items, missions, texts, sound tracks and the
// pool's prefabs, with plain numbers. Each area adds what its runs use.
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

public static partial class Data
{
	/// <summary>The pool's entries; each prefab is registered under the entry's path and name.</summary>
	public static List<ResourceData> Pool()
	{
		var pool = new List<ResourceData>();
		Prefab<AudioSource>("Pool/track", a => a.gameObject.AddComponent<TrackListener>());
		pool.Add(new ResourceData("track") { resourcePath = "Pool/", resourceCount = 2 });
		PoolEntries(pool);
		return pool;
	}

	static partial void PoolEntries(List<ResourceData> pool);

	public static List<MonsterSheet> Monsters()
	{
		var sheet = new List<MonsterSheet>();
		MonsterRows(sheet);
		return sheet;
	}

	static partial void MonsterRows(List<MonsterSheet> sheet);

	public static List<ItemSheet> Items()
	{
		var sheet = new List<ItemSheet>();
		ItemRows(sheet);
		return sheet;
	}

	static partial void ItemRows(List<ItemSheet> sheet);

	public static List<InAppProduct> Products()
	{
		return new List<InAppProduct> {
			new InAppProduct { productId = "folkstones_small", FolkstonesPurchaseDisplay = "$0.99", FolkstonesValue = 100 },
			new InAppProduct { productId = "folkstones_medium", FolkstonesPurchaseDisplay = "$4.99", FolkstonesValue = 600 },
			new InAppProduct { productId = "folkstones_large", FolkstonesPurchaseDisplay = "$9.99", FolkstonesValue = 1300 },
		};
	}

	/// <summary>The text table of the run's one language: "key = value" lines.</summary>
	public static TextAsset Texts()
	{
		var lines = new List<string> { "Fonts = Ampersand" };
		for (int i = 1; i <= 14; i++) lines.Add("IntroText" + i + " = Intro page " + i);
		TextRows(lines);
		return new TextAsset { name = "English", text = string.Join("\n", lines) };
	}

	static partial void TextRows(List<string> lines);

	public static List<Soundtracks> Soundtracks()
	{
		var tracks = new List<Soundtracks>();
		foreach (string bgm in new[] { "MainMenuBGM", "BattleBGM", "Victory", "Defeat" })
			tracks.Add(new Soundtracks { trackName = bgm, trackType = TrackType.BGM, isLoop = true, audioClip = AudioClip.Create(bgm, 44100 * 60, 1, 44100, false) });
		TrackRows(tracks);
		return tracks;
	}

	static partial void TrackRows(List<Soundtracks> tracks);
}
