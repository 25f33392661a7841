/*
 * Plays a particle effect at the target's position, then sends the callback message to fr with
 * MyGO as argument. A looping system is stopped and cleared after 0.8 seconds; a non-looping one
 * runs until it stops itself.
 */
using UnityEngine;
using System.Collections;

public class BurnEffect : AnimationModule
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
		// With no particle system, the callback is sent at once, before PlayAnimationModule
		// returns.
		if(particleSystem != null) {
			particleSystem.Play (true);
			float t = 0f;
			while (particleSystem.isPlaying) {
				if(particleSystem.loop) {
					t += Time.deltaTime;
					if(t>=0.8f) {
						particleSystem.Stop (true);
						particleSystem.Clear(true);
						break;
					}
				}
				yield return null;
			}
		}
		targetObj.SendMessage (callback, MyGO, SendMessageOptions.DontRequireReceiver);
	}
}
