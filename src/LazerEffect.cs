/*
 * Fires a beam from the caster. The module sits at fr, faces the side whose turn it is, plays the
 * "Charge" sound, and runs the particle effect before sending the callback to fr with MyGO.
 * soundHasPlayed limits soundClip to one play per run.
 */
using UnityEngine;
using System.Collections;

public class LazerEffect : AnimationModule
{
	public ParticleSystem particleSystem;
	public Transform rotationObj;

	bool soundHasPlayed;
	
	public override void PlayAnimationModule (GameObject fr, GameObject to, string callback, float duration)
	{
		targetObj = fr;
		MyTrans.position = fr.transform.position;
		// Turns other than player or enemy keep the orientation and particle depth from the
		// previous run.
		if(Combat.Manager.currentTurn==Affiliation.player) {
			rotationObj.localRotation=Quaternion.identity;
			Vector3 tVec = particleSystem.transform.localPosition;
			particleSystem.transform.localPosition = new Vector3(tVec.x,tVec.y,-1f);
		}
		else if(Combat.Manager.currentTurn==Affiliation.enemy) {
			rotationObj.localRotation=new Quaternion(0f,180f,0f,0f);
			Vector3 tVec = particleSystem.transform.localPosition;
			particleSystem.transform.localPosition = new Vector3(tVec.x,tVec.y,1f);
		}

		soundHasPlayed = false;
		Audio.Manager.PlaySound("Charge");
		StartCoroutine (PlayParticleEffect (callback));
	}
	
	public override void StopAnimationModule (string callback){

	}
	
	public IEnumerator PlayParticleEffect (string callback)
	{
		if(particleSystem != null) {
			
			particleSystem.Play (true);
			float t = 0f;
			float p = 0f;
			while (particleSystem.isPlaying) {
				if(particleSystem.loop) {
					// Because p grows on the same frames as t, a looping system is cut at 0.8
					// seconds before p reaches 1. So soundClip plays only for a non-looping system
					// still running after about a second.
					if(t>=0.8f) {
						particleSystem.Stop (true);
						particleSystem.Clear(true);
						break;
					}
					t += Time.deltaTime;
				}
				if(p>=1f && !soundHasPlayed) {
					soundHasPlayed=true;
					Audio.Manager.PlaySound(soundClip);
				}
				else {
					p += Time.deltaTime;
				}
				yield return null;
			}
		}
		targetObj.SendMessage (callback, MyGO, SendMessageOptions.DontRequireReceiver);
	}
}
