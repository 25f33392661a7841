/// <summary>
/// Training progress, numbered in declared order: none 0, ongoing 1, complete 2.
/// </summary>
public enum TrainingStatus {
	none,
	ongoing,
	complete
}
