/// <summary>
/// Pops up a text, with an optional icon, that drifts up or down and fades out. PlayFloatingText
/// starts a position tween and alpha tweens. When the label's fade is done it calls
/// ResetFloatingText, which hands the object back to the pool if resetFloat is set.
/// </summary>
public class FloatingText : UnityEngine.MonoBehaviour {
	
	public UILabel label;
	public UISprite sprite;
	public UnityEngine.Vector3 frPos = new UnityEngine.Vector3(0, 0, -1);
	public float toPos = 10;
	public UnityEngine.Color frColor;
	public UnityEngine.Color toColor;
	
	public bool resetFloat = true;
	
	public void PlayFloatingText(string text, float delay, float duration, FloatingTextDirection direction, string icon, UnityEngine.Color iconColor)
	{
		sprite.alpha =0f;
		label.alpha = 0;
		TweenPosition tp = UITweener.Begin<TweenPosition>(this.gameObject, duration);
		tp.method = UITweener.Method.EaseOut;
		
		tp.delay = delay;
		tp.from = frPos;
		// The move ends toPos units above or below the origin, e.g. toPos 10 with down gives (0,
		// -10, -1).
		switch(direction){
		case FloatingTextDirection.up:
			tp.to = new UnityEngine.Vector3(0, toPos, -1);
			break;
		case FloatingTextDirection.down:
			tp.to = new UnityEngine.Vector3(0, -toPos, -1);
			break;
		}
		
		TweenAlpha ta;
		// With an empty icon the sprite gets no alpha tween in this call, which leaves the zero
		// alpha set above.
		if(icon != string.Empty)
		{
			ta = UITweener.Begin<TweenAlpha>(sprite.gameObject, duration);
			ta.delay = delay;
			ta.from = 1f;
			ta.to = 0;
			
			sprite.spriteName = icon;
			sprite.color = iconColor;
		}
		ta = UITweener.Begin<TweenAlpha>(label.gameObject, duration);
		ta.delay = delay;
		ta.from = 1f;
		ta.to = 0;
		
		
		
		
		label.text = text;
		ta.eventReceiver = this.gameObject;
		ta.callWhenFinished = "ResetFloatingText";
		
	}
	 
	public void ResetFloatingText()
	{
		if(resetFloat)
		{
			Resource.Manager.ReleaseObject(this.gameObject);
		}
	}
}
