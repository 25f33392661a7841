/*
 * Pulses the selected monster's sprite between fr and to with a ping-pong colour tween. Disabling
 * the component runs a one-shot tween from fr to fr, so the sprite settles on fr.
 */
using UnityEngine;
using RO;

public class MonsterSelected : Identity {
	public UISprite spriteTarget;
	public Color fr;
	public Color to;
	public float duration = 0.2f;

	public void PlayAnimation(GameObject go){
		// go must have a "monster" child; Find returns null otherwise, and this line throws.
		spriteTarget = go.transform.Find("monster").GetComponentInChildren<UISprite>();
		if(spriteTarget!=null) {
			spriteTarget.color = Color.white;
			MyTcolor = UITweener.Begin<TweenColor>(spriteTarget.gameObject,duration);
			MyTcolor.method = UITweener.Method.EaseIn;
			MyTcolor.style = UITweener.Style.PingPong;
			MyTcolor.from = fr;
			MyTcolor.to = to;
		}
	}

	public void OnDisable() {
		if(MyTcolor!=null && spriteTarget!=null) {
			MyTcolor = UITweener.Begin<TweenColor>(spriteTarget.gameObject,duration);
			MyTcolor.style = UITweener.Style.Once;
			MyTcolor.from = fr;
			MyTcolor.to = fr;
		}
	}
}
