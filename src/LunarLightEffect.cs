/*
 * Plays the "Beam" sound and a particle effect at the target, then sends the callback to fr with
 * MyGO. Looping systems are stopped and cleared after 0.8 seconds. With no particle system, the
 * callback goes out immediately.
 */
using UnityEngine;
using System.Collections;

public class LunarLightEffect : AnimationModule
{
	public ParticleSystem particleSystem;
	
	public override void PlayAnimationModule (GameObject fr, GameObject to, string callback, float duration)
	{
		targetObj = fr;
		MyTrans.position = to.transform.position;
		Audio.Manager.PlaySound("Beam");
		StartCoroutine (PlayParticleEffect (callback));
	}
	
	public override void StopAnimationModule (string callback){

	}
	
	public IEnumerator PlayParticleEffect (string callback)
	{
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
