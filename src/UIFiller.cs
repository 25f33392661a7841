/*
 * Replays intro effects each time the object is enabled. A filled sprite grows from empty to full,
 * and the position and scale tweens restart from the values stored in Awake. Any missing reference
 * is first looked up on the same object.
 */
using UnityEngine;
using System.Collections;

public class UIFiller : MonoBehaviour
{
	public UIFilledSprite fSprite;
	public TweenPosition tweenPos;
	public TweenTransform tweenTrans;
	public TweenScale tweenScale;
	
	public Vector3 storePos;
	public Vector3 storeScale;
	
	float speed = 0.7f;
	
	public void Awake()
	{
		if(fSprite == null)
			fSprite = GetComponent<UIFilledSprite>();
		if(tweenPos == null)
			tweenPos = GetComponent<TweenPosition>();
		if(tweenScale == null)
			tweenScale = GetComponent<TweenScale>();

		// The starting position and scale are stored so every replay begins from them.
		storePos = transform.localPosition;
		storeScale = transform.localScale;
	}

	private void OnEnable()
	{
		if(fSprite != null)
			StartCoroutine("BeginFill");

		if(tweenPos != null)
			StartCoroutine("BeginPosition");

		if(tweenScale != null)
			StartCoroutine("BeginScale");
	}
	
	/// <summary>
	/// The fill rises by 0.7 per second, so it reaches full after about 1 / 0.7 ≈ 1.43 s. The last
	/// frame can push it slightly past 1.
	/// </summary>
	public IEnumerator BeginFill()
	{
		fSprite.fillAmount = 0;
		
		while(fSprite.fillAmount < 1)
		{
			fSprite.fillAmount += Time.deltaTime*speed;
			
			yield return null;
		}
	}

	public IEnumerator BeginPosition()
	{
		// The object is moved back to the stored position before the tween restarts.
		transform.localPosition = storePos;

		// UITweener.Begin resets the tween, including its finish callback, so the receiver and
		// method name are saved here and put back afterwards.
		GameObject cachedReceiver = tweenPos.eventReceiver;
		string cachedMethod = tweenPos.callWhenFinished;

		UITweener.Begin<TweenPosition>(tweenPos.gameObject, tweenPos.duration);

		tweenPos.eventReceiver = cachedReceiver;
		tweenPos.callWhenFinished = cachedMethod;
		
		return null;
	}

	public IEnumerator BeginScale()
	{
		// The stored scale is restored first so the tween replays from the original size.
		transform.localScale = storeScale;
		
		// The finish receiver and callback are saved across Begin, which clears them.
		GameObject cachedReceiver = tweenScale.eventReceiver;
		string cachedMethod = tweenScale.callWhenFinished;
		
		UITweener.Begin<TweenScale>(tweenScale.gameObject, tweenScale.duration);
		
		tweenScale.eventReceiver = cachedReceiver;
		tweenScale.callWhenFinished = cachedMethod;
		
		return null;
	}
}
