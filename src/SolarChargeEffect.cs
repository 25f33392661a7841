/*
 * Charge particle effect placed at the to object's position. It plays the Charge sound, starts its
 * particle system, and stops and clears a looping one after 0.8 seconds. It then sends the
 * callback, with its own object, to the from object, which must have a receiver.
 */
using UnityEngine;
using System.Collections;

public class SolarChargeEffect : AnimationModule {
    public ParticleSystem particleSystem;
	
	public override void PlayAnimationModule(GameObject fr, GameObject to, string callback, float duration)
	{
		targetObj = fr;
		MyTrans.position = to.transform.position;
        Audio.Manager.PlaySound("Charge");
        StartCoroutine(PlayParticleEffect(callback));
    }
	
	public IEnumerator PlayParticleEffect(string callback)
	{
		if(particleSystem != null)
		{			
			particleSystem.Play();
			float t = 0;

			while (particleSystem.isPlaying)
			{
				if(particleSystem.loop)
				{
					t+= Time.deltaTime;
					
					if(t >= 0.8f)
					{
						particleSystem.Stop();
						// Clearing removes particles already emitted, so none linger after the
						// stop.
						particleSystem.Clear();
						break;
					}
				}
				
				yield return null;
			}
		}
		
		targetObj.SendMessage(callback, MyGO, SendMessageOptions.RequireReceiver);
	}
	
	public override void StopAnimationModule(string callback)
	{
	}
}
