/// <summary>
/// The settings of ParticleDestroyer: with autodestruct set, the object deactivates itself delay
/// seconds after its particles have played out (duration is that whole wait).
/// </summary>
public partial class ParticleDestroyer
{
	public bool autodestruct = true;
	public float delay;
	private float duration;
}
