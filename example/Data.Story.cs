// The story's data: the tutorials' texts, the missions played as tutorial battles (the first three of
// Luzon: their stage names, "luzon1".."luzon3", are the tutorial menus' dialogueTrigger) and the
// sounds the runs play.
public static partial class Data
{
	static partial void Story(Sheets s)
	{
		// The tutorial texts, "Tutorial<battle>_<part>_p<page>", as many pages as each part shows.
		string[] parts = { "1_0:4", "1_1:5", "1_2:1", "1_3:2", "1_4:2", "1_5:4", "2_0:6", "2_1:8", "3_0:7", "3_1:8", "3_2:4" };
		foreach (string part in parts)
		{
			string[] p = part.Split(':');
			for (int page = 1; page <= int.Parse(p[1]); page++) s.Text("Tutorial" + p[0] + "_p" + page, "Tutorial " + p[0].Replace('_', '.') + " page " + page);
		}
		for (int i = 0; i < 3; i++) s.Luzon[i].hasDialogue = true;
		// luzon1's guest, anitun, whom Tutorial5 rigs as the aswang's target.
		s.Luzon[0].guestParty = new GuestPartyList { middle = "", bottom = "anitun", top = "", bottomLevel = 3 };
		// The rows of ailments in a unit's info panel, which Tutorial13 shows.
		s.Pooled<StatusAilmentInfo>("StatusAilmentInfo", 7);
		s.Track("Charge", TrackType.Effect, 1f);
	}
}
