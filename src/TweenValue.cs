/// <summary>
/// Tweens a number from one value to another; the reader takes Value.
/// </summary>
public class TweenValue : UITweener {
	public float from;
	public float to;
	private float value;

	public float Value{
		get{ return value; }
		set{ this.value = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished){
		value = from + (to - from) * factor;
	}
}
