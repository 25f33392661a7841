/// <summary>
/// Target scope, numbered in declared order: single 0, multi 1, self 2.
/// </summary>
public enum TargetType {
	single,
	multi,
	self
}
