/*
 * Skill modifier that installs CheckBufferEffect as the target's shield callback when played and
 * removes it when the stat changes are removed. A particle effect shows while the callback is in
 * place. The base callback returns damage unchanged, and subclasses override it. A true
 * beginBattle stops the particles and a false one plays them.
 */
using UnityEngine;

public class Shield : SkillModifierBase {

	public ParticleSystem particleSystem;

	public override void RegisterThis ()
	{
		Combat.changedTurn += changedTurn;
		Combat.beginBattle += beginBattle;
	}

	public override void UnregisterThis ()
	{
		// The turn handler is removed only while the combat manager's CT is set.
		if(Combat.Manager.CT != null)
		{
			Combat.changedTurn -= changedTurn;
		}

		Combat.beginBattle -= beginBattle;
	}

	void beginBattle(bool boo)
	{
		if(particleSystem != null)
		{
			if(boo)
			{
				particleSystem.Stop();
			}

			else
			{
				particleSystem.Play();
			}

		}
	}

	public override void PlayAnimation ()
	{
		target.SetShieldCallback = CheckBufferEffect;

		if(particleSystem != null)
		{
			particleSystem.Play();
		}
		
		Debug.Log(" Shield GO " + MyGO.name);
	}

	public override void RemoveStatChanges ()
	{
		if(particleSystem != null)
		{
			particleSystem.Stop();
		}
		
		// Removes the same method that PlayAnimation installed.
		target.RemoveShieldCallback = CheckBufferEffect;

		base.RemoveStatChanges();
	}
	
	public virtual float CheckBufferEffect(float dmg, MonsterBase mb)
	{
		return dmg;
	}
}
