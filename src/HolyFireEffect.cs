/*
 * Places a particle effect on the target and sends the callback message to fr with MyGO once it
 * finishes. A looping system is stopped and cleared after 0.8 seconds; with none, the callback
 * goes out at once.
 */
using UnityEngine;
using System.Collections;

public class HolyFireEffect : AnimationModule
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
