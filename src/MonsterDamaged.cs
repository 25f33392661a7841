using UnityEngine;
using RO;
using System.Collections;

/// <summary>
/// Flashes the monster's sprite and texture from their current colour to "to" while shaking the
/// camera, then releases itself.
/// </summary>
public class MonsterDamaged : Identity {

	public UISprite spriteTarget;
	public UITexture uiTexture;

	public Color fr;
	public Color to;
	
	public void PlayAnimation(GameObject go){
		// Looks under the child "monster"; without it, fields set on an earlier use stay in place.
		if(go.transform.Find("monster")!=null) {
			spriteTarget = go.transform.Find("monster").GetComponentInChildren<UISprite>();
			uiTexture = go.transform.Find("monster").GetComponentInChildren<UITexture>();
		}
		if(spriteTarget!=null) {
			fr = spriteTarget.color;
			// A looping 0.1 second tween, stopped only in OnDisable.
			MyTcolor = UITweener.Begin<TweenColor>(spriteTarget.gameObject,.1f);
			MyTcolor.method = UITweener.Method.EaseIn;
			MyTcolor.style = UITweener.Style.Loop;
			MyTcolor.from = fr;
			MyTcolor.to = to;
			// With both a sprite and a texture, two coroutines run and the object is released
			// twice.
			StartCoroutine(EffectDuration());
		}
		if(uiTexture!=null) {
			fr = uiTexture.color;
			MyTcolor = UITweener.Begin<TweenColor>(uiTexture.gameObject,.1f);
			MyTcolor.method = UITweener.Method.EaseIn;
			MyTcolor.style = UITweener.Style.Loop;
			MyTcolor.from = fr;
			MyTcolor.to = to;
			StartCoroutine(EffectDuration());
		}
	}
	
	/// <summary>
	/// Shakes the camera for 0.3 seconds, then hands this object back to the pool.
	/// </summary>
	public IEnumerator EffectDuration() {
		Combat.Manager.cameraShake.BeginShake(true);
		yield return new WaitForSeconds(0.3f);
		Combat.Manager.cameraShake.BeginShake(false);
		Resource.Manager.ReleaseObject(MyGO);
	}
	
	/// <summary>
	/// Runs when the object is released: stops each target's own flash and restores the colour it
	/// had before it. A target that never flashed has no tween and is left as it is.
	/// </summary>
	public void OnDisable() {
		if(spriteTarget!=null && spriteTarget.GetComponent<TweenColor>()!=null) {
			MyTcolor = spriteTarget.GetComponent<TweenColor>();
			MyTcolor.enabled = false;
			spriteTarget.color = MyTcolor.from;
		}
		if(uiTexture!=null && uiTexture.GetComponent<TweenColor>()!=null) {
			MyTcolor = uiTexture.GetComponent<TweenColor>();
			MyTcolor.enabled = false;
			uiTexture.color = MyTcolor.from;
		}
	}
}
