/*
 * Hides its game object once a delay plus the attached particle system's duration has passed,
 * starting when enabled with autodestruct set or when ActivateSpark is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public partial class ParticleDestroyer : MonoBehaviour
{
	public virtual void OnEnable()
	{
		if (autodestruct) ActivateSpark();
	}
	
	public virtual void ActivateSpark()
	{
		// Example: a delay of 0.5 and a particle duration of 2 gives a wait of 2.5 seconds;
		// without a particle system, the wait is just the delay.
		if (particleSystem) 
			duration = delay + particleSystem.duration;
		else
			duration = delay;

		StartCoroutine("DeactivateAfterDuration");
	}
	
	public virtual IEnumerator DeactivateAfterDuration()
	{
		yield return new WaitForSeconds(duration);
		// Deactivating instead of destroying lets the object be enabled again, which runs OnEnable
		// and restarts the timer.
		gameObject.SetActive(false);
	}
}
