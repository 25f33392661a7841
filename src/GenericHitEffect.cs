/*
 * Plays a short hit particle effect at the target, then sends the callback message to fr with
 * MyGO. Looping systems are stopped and cleared after 0.3 seconds; non-looping ones end on their
 * own.
 */
using UnityEngine;
using System.Collections;

public class GenericHitEffect : AnimationModule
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
		// Without a particle system, the callback is sent immediately.
		if(particleSystem != null) {
			particleSystem.Play (true);
			float t = 0f;
			while (particleSystem.isPlaying) {
				if(particleSystem.loop) {
					t += Time.deltaTime;
					if(t>=.3f) {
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
