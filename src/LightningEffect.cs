/*
 * Waits on a particle effect placed at the target, then sends the callback message to fr with
 * MyGO. The system is not started here, so unless it is already playing, the callback goes out at
 * once. A looping one is stopped after 0.8 seconds without clearing.
 */
using UnityEngine;
using System.Collections;

public class LightningEffect : AnimationModule
{
	public ParticleSystem particleSystem;
	
	public override void PlayAnimationModule (GameObject fr, GameObject to, string callback, float duration)
	{
		targetObj = fr;
		MyTrans.position = to.transform.position;
		StartCoroutine (PlayParticleEffect (callback));
	}
	
	public override void StopAnimationModule (string callback){

	}
	
	public IEnumerator PlayParticleEffect (string callback)
	{
		if(particleSystem != null) {
			float t = 0f;
			while (particleSystem.isPlaying) {
				if(particleSystem.loop) {
					t += Time.deltaTime;
					if(t>=0.8f) {
						particleSystem.Stop (true);
						break;
					}
				}
				yield return null;
			}
		}
		targetObj.SendMessage (callback, MyGO, SendMessageOptions.DontRequireReceiver);
	}
}
