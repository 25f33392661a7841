/*
 * Moves nothing. Both methods immediately send the callback message, without an argument, to fr.
 * The stop method reaches fr through targetObj, which the play method sets.
 */
using UnityEngine;
public class MoveToCast : AnimationModule
{
	public override void PlayAnimationModule (GameObject fr, GameObject to, string callback, float duration)
	{
		targetObj = fr;
		fr.SendMessage (callback, SendMessageOptions.DontRequireReceiver);
	}
	
	public override void StopAnimationModule (string callback){
		targetObj.SendMessage (callback, SendMessageOptions.DontRequireReceiver);
	}
}
