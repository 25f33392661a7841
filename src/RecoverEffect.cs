/*
 * Recovery particle effect placed at the to object's position. It plays its sound and waits while
 * the particle system plays, stopping a looping one after 1 second. It then sends the callback to
 * the from object and releases itself.
 */
using UnityEngine;
using System.Collections;

public class RecoverEffect : AnimationModule {
    public ParticleSystem particleSystem;
	
	public override void PlayAnimationModule(GameObject fr, GameObject to, string callback, float duration)
	{
		targetObj = fr;
		MyTrans.position = to.transform.position;
        Audio.Manager.PlaySound(soundClip);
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
					
					if(t >= 1)
					{
						particleSystem.Stop();
						break;
					}
				}
				
				yield return null;
			}
		}
		
		// No receiver is required, so a missing callback method is ignored.
		targetObj.SendMessage(callback, SendMessageOptions.DontRequireReceiver);
		Resource.Manager.ReleaseObject(MyGO);

	}
	
	public override void StopAnimationModule(string callback)
	{
	}
}
