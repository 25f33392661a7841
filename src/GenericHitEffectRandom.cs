/*
 * Plays several short hit bursts around the target, each moved to a random nearby spot, and sends
 * the callback to fr only after the last burst. PlayAnimationModule resets the counters. Each
 * PlayParticleEffect run then starts the next one until randCtr reaches randLim.
 */
using UnityEngine;
using System.Collections;

public class GenericHitEffectRandom : AnimationModule
{
	public ParticleSystem particleSystem;
	int randCtr = 0;
	int randLim = 0;
	
	public override void PlayAnimationModule (GameObject fr, GameObject to, string callback, float duration)
	{
		targetObj = fr;
		MyTrans.position = new Vector3(to.transform.position.x + Random.Range(-0.1f,0.1f),
		                               to.transform.position.y + Random.Range(-0.1f,0.1f),
		                               to.transform.position.z);
		
		randCtr = 0;
		// Random.Range with int bounds excludes the upper bound, so randLim is 3, 4 or 5. A
		// randLim of 3 gives four bursts, for randCtr 0 to 3.
		randLim = Random.Range(3,6);
		StartCoroutine (PlayParticleEffect (callback));
	}
	
	public override void StopAnimationModule (string callback){

	}
	
	public IEnumerator PlayParticleEffect (string callback)
	{
		if(particleSystem != null) {
			particleSystem.Play (true);
			float t = 0f;
			float tLimit = Random.Range(0.1f,0.3f);
			while (particleSystem.isPlaying) {
				if(particleSystem.loop) {
					t += Time.deltaTime;
					if(t>=tLimit) {
						particleSystem.Stop (true);
						particleSystem.Clear(true);
						break;
					}
				}
				yield return null;
			}
		}
		
		if(randCtr==randLim) {
			targetObj.SendMessage (callback, MyGO, SendMessageOptions.DontRequireReceiver);
		}
		else {
			randCtr+=1;
			// Each offset adds to the previous position, so the bursts drift step by step rather
			// than staying near the first spot.
			MyTrans.position = new Vector3(MyTrans.position.x + Random.Range(-0.1f,0.1f),
			                               MyTrans.position.y + Random.Range(-0.1f,0.1f),
			                               MyTrans.position.z);
			
			StartCoroutine (PlayParticleEffect (callback));
		}
	}
}
