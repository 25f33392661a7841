/*
 * Plays a particle burst at the target, mirrored horizontally by the target's side, then reports
 * back to the caller. PlayAnimationModule records fr as the object to notify and starts
 * PlayParticleEffect. That coroutine sends the callback message, with MyGO as argument, when the
 * burst ends.
 */
using UnityEngine;
using System.Collections;

public class BatibatNightmareEffect : AnimationModule
{
	public ParticleSystem particleSystem;

	public override void PlayAnimationModule (GameObject fr, GameObject to, string callback, float duration)
	{
		targetObj = fr;
		MyTrans.position = to.transform.position;
		// `to` must carry a MonsterBase. A player-side target keeps x scale 1; any other side gets
		// -1.
		if(to.GetComponent<MonsterBase>().Affiliation == Affiliation.player) {
			transform.localScale = new Vector3(1f,1f,1f);
		}
		else {
			transform.localScale = new Vector3(-1f,1f,1f);
		}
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
