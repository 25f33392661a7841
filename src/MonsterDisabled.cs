/*
 * Tints the sprite under the object's "monster" child to `to`. On disable it sets the sprite to
 * the configured fr colour, not to the colour it had before.
 */
using UnityEngine;
using RO;

public class MonsterDisabled : Identity {
	public UISprite spriteTarget;
	public Color fr;
	public Color to;

	public void PlayAnimation(GameObject go){
		if(go.transform.Find("monster")!=null) {
			spriteTarget = go.transform.Find("monster").GetComponentInChildren<UISprite>();
		}
		if(spriteTarget!=null) {
			spriteTarget.color = to;
		}
	}
	
	public void OnDisable() {
		if(spriteTarget!=null) {
			spriteTarget.color = fr;
		}
	}
}
