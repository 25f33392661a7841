/// <summary>
/// Audio track kinds, numbered in declared order: None 0, BGM 1, Effect 2.
/// </summary>
public enum TrackType {
	None,
	BGM,
	Effect
}
