/*
 * Plays soundClip and a particle effect at the target, then calls StopAllEffects and sends the
 * callback to fr with MyGO. A looping system is stopped and cleared after 0.8 seconds.
 */
using UnityEngine;
using System.Collections;

public class GroundEffect : AnimationModule
{
	public ParticleSystem particleSystem;
	
	public override void PlayAnimationModule (GameObject fr, GameObject to, string callback, float duration)
	{
		targetObj = fr;
		MyTrans.position = to.transform.position;
		Audio.Manager.PlaySound(soundClip);
		StartCoroutine (PlayParticleEffect (callback));
	}
	
	public override void StopAnimationModule (string callback){

	}
	
	public IEnumerator PlayParticleEffect (string callback)
	{
		// With no particle system, StopAllEffects and the callback run within the same
		// PlayAnimationModule call that started soundClip.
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
		Audio.Manager.StopAllEffects();
		targetObj.SendMessage (callback, MyGO, SendMessageOptions.DontRequireReceiver);
	}
}
