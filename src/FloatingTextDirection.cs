/// <summary>
/// Which way a floating text drifts: up to +toPos, down to -toPos.
/// </summary>
public enum FloatingTextDirection {
	up,
	down
}
