// The story's data: the tutorials' texts, the missions played as tutorial battles and the sounds the
// runs play.
public static partial class Data
{
	static partial void Story(Sheets s)
	{
		s.Track("Charge", TrackType.Effect, 1f);
	}
}
