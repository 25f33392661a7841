/// <summary>
/// Base of the level-select pages (mission details and party selection).
/// </summary>
public class AdditionalLevelSelectPages : Identity {
}
