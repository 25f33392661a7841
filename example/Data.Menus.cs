// The menus' data: the starters' sheets (when the battle's data has none) with their names and
// descriptions, and the missions' titles and descriptions.
using System.Linq;

public static partial class Data
{
	static partial void Menus(Sheets s)
	{
		Starter(s, "kapre", "Kapre", 120, 60, 14, 8, "A giant of the old trees, slow and strong.");
		Starter(s, "tikbalang", "Tikbalang", 100, 70, 12, 14, "A horse-headed trickster of the mountain paths.");
		Starter(s, "sirena", "Sirena", 90, 90, 10, 12, "A singer of the seas, quick to heal.");
		foreach (var (missions, region) in new[] { (s.Luzon, "Luzon"), (s.Visayas, "Visayas"), (s.Mindanao, "Mindanao") })
			for (int i = 0; i < missions.Count; i++)
			{
				s.Text(missions[i].missionTitle, region + " " + (i + 1));
				EnemyPartyList enemies = missions[i].enemyParty;
				s.Text(missions[i].description, "Defeat the " + string.Join(" and the ", new[] { enemies.middle, enemies.bottom, enemies.top }.Where(e => e != "")) + ".");
			}
	}

	static void Starter(Sheets s, string name, string title, float hp, float sp, float str, float agi, string desc)
	{
		s.Monster(new MonsterSheet { name = name, playerGivenName = name, baseHealth = hp, baseStamina = sp, baseStr = str, baseAgi = agi, skillList = new string[0] });
		s.Text(name, title);
		s.Text(name + "_desc", desc);
	}
}
