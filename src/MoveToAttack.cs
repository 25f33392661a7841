/*
 * Slides fr's parent to the local position of `to` over the given duration, and the tween sends
 * the callback to fr on arrival. StopAnimationModule plays the tween backward, so the callback
 * fires on the return.
 */
using UnityEngine;
public class MoveToAttack : AnimationModule
{
	int storeLayer;
	GameObject parentGO;
	
	public override void PlayAnimationModule (GameObject fr, GameObject to, string callback, float duration)
	{
		targetObj = fr;
		parentGO = fr.transform.parent.gameObject;
		storeLayer = parentGO.layer;
		MyTpos = UITweener.Begin<TweenPosition> (parentGO, duration);
		MyTpos.from = fr.transform.parent.localPosition;
		MyTpos.to = to.transform.localPosition;
		// The render layer follows the destination name: BackRow or GlobalCenter get 13, FrontRow
		// gets 15, anything else gets 14.
		if(to.name == "BackRow" || to.name == "GlobalCenter"){
			CombatSetup.Manager.SetLayerRecursively(parentGO,13);
		}
		else if(to.name == "FrontRow") {
			CombatSetup.Manager.SetLayerRecursively(parentGO,15);
		}
		else {
			CombatSetup.Manager.SetLayerRecursively(parentGO,14);
		}
		MyTpos.eventReceiver = fr;
		MyTpos.callWhenFinished = callback;
	}
	
	public override void StopAnimationModule (string callback){
		MyTpos.Play (false);
		MyTpos.eventReceiver = targetObj;
		MyTpos.callWhenFinished = callback;
	}
}
