/*
 * Base for sprite effects: PlaySpriteAnim starts the overridable PlaySpriteAnimationModule
 * coroutine on this object, and both base coroutines just wait one frame.
 */
using UnityEngine;
using System.Collections;


public class SpriteAnimationModule : Identity {

	public void PlaySpriteAnim(GameObject targetObj, string callback)
	{
		StartCoroutine(PlaySpriteAnimationModule(targetObj, callback));
	}
	
	public virtual IEnumerator PlaySpriteAnimationModule(GameObject targetObj, string callback)
	{
		yield return null;
	}
	
	public virtual IEnumerator StopSpriteAnimationModule(string callback)
	{
		yield return null;
	}
}
