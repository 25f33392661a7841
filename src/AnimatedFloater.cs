/*
 * Makes a UI object bob up and down between its DefaultPosition and a point offset units above it
 * with a ping-pong eased tween, while a coroutine flips its UISprite between spriteFrom and
 * spriteTo; StopAnimationModule halts both and snaps the object back, so it must follow a play
 * call.
 */
using UnityEngine;
using System.Collections;

public class AnimatedFloater : AnimationModule {

	UISprite uSprite;
	float offset = 10f;
	
	public AnimatedFloater () {
	}

	public override void PlayAnimationModule (GameObject fr, GameObject to, string callback, float duration) {
		targetObj = fr;
		MyTpos = UITweener.Begin<TweenPosition> (fr, duration);
		MyTpos.style = UITweener.Style.PingPong;
		MyTpos.method = UITweener.Method.EaseInOut;
		MyTpos.eventReceiver = gameObject;
		MyTpos.callWhenFinished = string.Empty;
		
		var currentPos = targetObj.GetComponent<DefaultPosition> ().defaultPos;
		MyTpos.from = currentPos;
		MyTpos.to = new Vector3 (currentPos.x, currentPos.y + offset, currentPos.z);

		uSprite = targetObj.GetComponent<UISprite> ();
		StartCoroutine (SpriteChanger ());
	}

	public IEnumerator SpriteChanger () {
		float t = 0f;

		while (true) {
			if (t > 0.3f) {
				t = 0f;

				// Swaps once t passes 0.3 seconds; a sprite named neither spriteFrom nor spriteTo
				// is left as is.
				if (uSprite.spriteName == spriteFrom) {
					uSprite.spriteName = spriteTo;
				} else if (uSprite.spriteName == spriteTo) {
					uSprite.spriteName = spriteFrom;
				}
			} else {
				t += Time.deltaTime;
			}

			yield return null;
		}
	}
	
	public void SetOffset (float f) {
		offset = f;
	}
	
	public override void StopAnimationModule (string callback) {
		MyTpos.Play (false);
		MyTpos.style = UITweener.Style.Once;
		targetObj.transform.localPosition = targetObj.GetComponent<DefaultPosition> ().defaultPos;
		StopAllCoroutines ();	
	}
}
