/// <summary>
/// Shows a number counting from one value to another on this object's label, driven by its
/// TweenValue. PlayTweenValue sets up and starts the tween. Update then writes the rounded value
/// plus the suffix each frame, and once the tween stops it writes the end value, unless the label
/// reads LEVEL UP!.
/// </summary>
public class ExpEvaluation : UnityEngine.MonoBehaviour {
	
	UILabel label;
	TweenValue tv;
	public string suffix;
	
	
	public void Text(string str)
	{
		if(label == null)
		{
			label = this.gameObject.GetComponent<UILabel>();
			
		}
			
		label.text = str;
	}
	
	public void PlayTweenValue(float fr, float to, float duration, float delay, string suff)
	{
		if(label == null)
		{
			label = this.gameObject.GetComponent<UILabel>();
		}
		
		tv = this.GetComponent<TweenValue>();
		tv.delay = delay;
		tv.duration = duration;
		tv.from = fr;
		tv.to = to;
		tv.Value = tv.from;
		suffix = suff;
		
		tv.Play(true);
	}
	
	public void Update()
	{
		if(tv != null)
		{
			if(tv.enabled)
			{
				if(label != null)
					label.text = UnityEngine.Mathf.RoundToInt(tv.Value) + suffix;
			}
			else
			{
				if(label.text == "LEVEL UP!")
				{
					label.text = "LEVEL UP!";
				}
				else
				{
					label.text = tv.to + suffix;
				}
			}
			
		}
	}
}
