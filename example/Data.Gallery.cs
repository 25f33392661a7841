// The gallery's data: the names and descriptions of the creatures and of their skills, which the
// gallery and the info popup show.
using System.Globalization;

public static partial class Data
{
	static partial void Gallery(Sheets s)
	{
		foreach (MonsterSheet m in s.Monsters)
		{
			string shown = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(m.name);
			s.Text(m.name, shown);
			s.Text(m.name + "_desc", "The " + shown + " of the old tales.");
			foreach (string skill in m.skillList) s.Text(skill, skill.Substring(m.name.Length + 1).ToUpperInvariant());
		}
	}
}
