/*
 * Stretches fr horizontally by 10 units and back in a repeating ping-pong tween.
 * StopAnimationModule reverses the tween, makes it one-shot and snaps the scale back to the value
 * saved at start.
 */
using UnityEngine;
public class MoveToResize : AnimationModule
{
	TweenScale MyTscale;
	Vector3 originalScale = new Vector3();

	public override void PlayAnimationModule (GameObject fr, GameObject to, string callback, float duration)
	{
		targetObj = fr;
		MyTscale = UITweener.Begin<TweenScale>(fr,duration);
		MyTscale.style = UITweener.Style.PingPong;
		MyTscale.method = UITweener.Method.EaseInOut;
		originalScale = fr.transform.localScale;
		MyTscale.from = originalScale;
		
		MyTscale.to = new Vector3(originalScale.x+10f,originalScale.y,originalScale.z);

	}
	
	public override void StopAnimationModule (string callback){
		// Does nothing if PlayAnimationModule has not run.
		if(MyTscale!=null) {
			MyTscale.Play(false);
			MyTscale.style = UITweener.Style.Once;
			targetObj.transform.localScale = originalScale;
		}
	}
}
