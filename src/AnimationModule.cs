/*
 * Base class for the combat animation modules. Subclasses override PlayAnimationModule and
 * StopAnimationModule, which do nothing here, and SetSprites stores two sprite names for them.
 */
using UnityEngine;

public class AnimationModule : Identity {

	public GameObject targetObj;
	public string soundClip;

	protected string spriteFrom = string.Empty;
	protected string spriteTo = string.Empty;
	
	public virtual void PlayAnimationModule (GameObject fr, GameObject to, string callback, float duration){

	}
	
	public virtual void StopAnimationModule (string callback){

	}

	public void SetSprites(string spFrom, string spTo){
		spriteFrom = spFrom;
		spriteTo = spTo;
	}
}
