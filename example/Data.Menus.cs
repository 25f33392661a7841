// The menus' data: the missions' titles and descriptions.
using System.Linq;

public static partial class Data
{
	static partial void Menus(Sheets s)
	{
		// Titles count from 1 within each region, so the mission at index 2 of Luzon gets the text
		// "Luzon 3".
		foreach (var (missions, region) in new[] { (s.Luzon, "Luzon"), (s.Visayas, "Visayas"), (s.Mindanao, "Mindanao") })
			for (int i = 0; i < missions.Count; i++)
			{
				s.Text(missions[i].missionTitle, region + " " + (i + 1));
				EnemyPartyList enemies = missions[i].enemyParty;
				// Empty enemy slots are dropped, so middle "balbal", bottom "diwata" and an empty
				// top read "Defeat the balbal and the diwata."
				s.Text(missions[i].description, "Defeat the " + string.Join(" and the ", new[] { enemies.middle, enemies.bottom, enemies.top }.Where(e => e != "")) + ".");
			}
	}

}
