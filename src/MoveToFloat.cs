/*
 * Bobs an object between its DefaultPosition and offset units above it with a ping-pong eased
 * tween, reporting the named callback to the to object.
 */
using UnityEngine;

public class MoveToFloat : AnimationModule {

	float offset = 10f;
	
	public MoveToFloat () {
	}

	public override void PlayAnimationModule (GameObject fr, GameObject to, string callback, float duration) {
		targetObj = fr;
		MyTpos = UITweener.Begin<TweenPosition> (fr, duration);
		MyTpos.style = UITweener.Style.PingPong;
		MyTpos.method = UITweener.Method.EaseInOut;
		MyTpos.eventReceiver = to;
		MyTpos.callWhenFinished = callback;
		
		var currentPos = targetObj.GetComponent<DefaultPosition> ().defaultPos;
		MyTpos.from = currentPos;
		MyTpos.to = new Vector3 (currentPos.x, currentPos.y + offset, currentPos.z);
	}
	
	
	/// <summary>
	/// Takes effect only on the next play call, since the tween target is computed there.
	/// </summary>
	public void SetOffset (float f) {
		offset = f;
	}
	
	public override void StopAnimationModule (string callback) {
		MyTpos.Play (false);
		MyTpos.style = UITweener.Style.Once;
		targetObj.transform.localPosition = targetObj.GetComponent<DefaultPosition> ().defaultPos;
	}
}
