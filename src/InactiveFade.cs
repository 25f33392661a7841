/// <summary>
/// Fades a pair of arrow buttons out while the control is left alone and back in when it is
/// pressed. A press stops any pending fade and shows them over 0.3 s. A release starts FadeTimeout,
/// which waits just over a second and then fades them out over 0.7 s. Disabling the object stops
/// the timeout and shows them again.
/// </summary>
public class InactiveFade : UnityEngine.MonoBehaviour {
	
	public UnityEngine.GameObject left_button;
	public UnityEngine.GameObject right_button;
	
	public UISprite left_sprite;
	public UISprite right_sprite;
	
	public void Awakr()
	{
		left_sprite = left_button.GetComponent<UISprite>();
		right_sprite = right_button.GetComponent<UISprite>();
	}
	
	public void SetHover()
	{
		ShowButtons(0.0f);
		HideButtons(2.0f);
	}
	
	public void OnDisable()
	{
		StopCoroutine("FadeTimeout");
		ShowButtons(0.3f);
	}
	
	public void OnPress(bool boo)
	{
		if(boo)
		{
			StopCoroutine("FadeTimeout");
			ShowButtons(0.3f);
			
		}
		else
		{
			StartCoroutine("FadeTimeout");
		}
	}
	
	public System.Collections.IEnumerator FadeTimeout()
	{
		float t = 0;
		bool boo = true;
		// t counts seconds; the fade starts on the first frame after t passes 1, and then the loop
		// ends.
		while(boo)
		{
			if(t > 1f)
			{
				t = 0;
				HideButtons(0.7f);
				boo = false;
			}
			else
				t += UnityEngine.Time.deltaTime;
			
			yield return null;
		}
	}
	
	public void HideButtons(float f)
	{
		TweenAlpha ta = UITweener.Begin<TweenAlpha>(left_button, f);
		ta.from = 1;
		ta.to = 0;
		
		ta = UITweener.Begin<TweenAlpha>(right_button, f);
		ta.from = 1;
		ta.to = 0;
	}
	
	public void ShowButtons(float f)
	{
		TweenAlpha ta = UITweener.Begin<TweenAlpha>(left_button, f);
		ta.from = 0;
		ta.to = 1;
		
		ta = UITweener.Begin<TweenAlpha>(right_button, f);
		ta.from = 0;
		ta.to = 1;
		
	}
}
