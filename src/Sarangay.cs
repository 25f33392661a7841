/// <summary>
/// Adds nothing to MonsterBase; all its behaviour is inherited unchanged.
/// </summary>
public class Sarangay : MonsterBase {

}
