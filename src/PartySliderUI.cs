/*
 * Saves its world position in Awake. On every enable it starts its position tween with a
 * 0.1-second duration and the configured delay, from and to. On disable it returns to the saved
 * position, so each slide starts from the same place.
 */
using UnityEngine;

public class PartySliderUI : Identity {

	private Vector3 originalPos;
	float tweenSpeed = 0.1f;

	public void Awake()
	{
		base.Awake();

		originalPos = MyTrans.position;
	}

	public void OnEnable()
	{
		TweenPosition tween = GetComponent<TweenPosition>();
		TweenPosition temp = UITweener.Begin<TweenPosition>(MyGO, tweenSpeed);

		temp.delay = tween.delay;
		temp.from = tween.from;
		temp.to = tween.to;
	}

	public void OnDisable()
	{
		if(MyTrans != null)
		{
			MyTrans.position = originalPos;
		}
	}
}
