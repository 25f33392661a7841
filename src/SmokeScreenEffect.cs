/*
 * Smoke particle effect placed at the to object's position. It waits while its particle system
 * plays and stops a looping one after 0.8 seconds. It then sends the callback, with its own
 * object, to the from object, which must have a receiver.
 */
using UnityEngine;
using System.Collections;

public class SmokeScreenEffect : AnimationModule {
	public ParticleSystem particleSystem;
	
	public override void PlayAnimationModule(GameObject fr, GameObject to, string callback, float duration)
	{
		targetObj = fr;
		MyTrans.position = to.transform.position;
		StartCoroutine(PlayParticleEffect(callback));
	}
	
	public IEnumerator PlayParticleEffect(string callback)
	{
		if(particleSystem != null)
		{			
			float t = 0;
			
			while (particleSystem.isPlaying)
			{
				if(particleSystem.loop)
				{
					t+= Time.deltaTime;
					
					if(t >= 0.8f)
					{
						particleSystem.Stop();
						break;
					}
				}
				
				yield return null;
			}
		}
		
		// Passes its own object along instead of releasing it here.
		targetObj.SendMessage(callback, MyGO, SendMessageOptions.RequireReceiver);
	}
	
	public override void StopAnimationModule(string callback)
	{
	}
}
