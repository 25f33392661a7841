/*
 * Keeps Duwende floating while idle by holding a "MoveToFloat" module, and a "MoveToResize" module
 * for the optional shadow, in idleModule. PlayIdle clears the old modules before it requests new
 * ones. It is called after initialization, after each turn change, and when a different caster is
 * selected. Selecting this caster runs StopIdle, which only clears the modules. Selection effects
 * are shown only for non-enemies, and the can-be-selected marker appears only while this creature
 * has not attacked on its own side's turn.
 */
using UnityEngine;

public class Duwende : MonsterBase {
	public GameObject shadow;
	
	public override void InitializeMonsterBase()
	{
		base.InitializeMonsterBase();
		
		PlayIdle();
	
	}
	
	public override void changedTurn(int i)
	{
		base.changedTurn(i);
		PlayIdle();
	}

	public void PlayIdle()
	{
		// clear anim
		for(int iter=idleModule.Count-1; iter>=0; iter--)
		{
			idleModule[iter].StopAnimationModule(string.Empty);
			if (Resource.Manager != null)
				Resource.Manager.ReleaseObject(idleModule[iter].gameObject);
			idleModule.Remove(idleModule[iter]);
		}
		
		// play anim
		GameObject anim = Resource.Manager.RequestObject("MoveToFloat", MyTrans, string.Empty, true);
		idleModule.Add(anim.GetComponent<AnimationModule>());
		idleModule[idleModule.Count-1].PlayAnimationModule(monsterSprite.gameObject, monsterSprite.gameObject, string.Empty, 1);

		if(shadow != null)
		{
			anim = Resource.Manager.RequestObject("MoveToResize", MyTrans, string.Empty, true);
			idleModule.Add(anim.GetComponent<AnimationModule>());
			idleModule[idleModule.Count-1].PlayAnimationModule(shadow, shadow, string.Empty, 1);
		}
	}
	
	public void StopIdle()
	{
		// clear anim
		for(int iter=idleModule.Count-1; iter>=0; iter--)
		{
			idleModule[iter].StopAnimationModule(string.Empty);
			if (Resource.Manager != null)
				Resource.Manager.ReleaseObject(idleModule[iter].gameObject);
			idleModule.Remove(idleModule[iter]);
		}
	}

	public override void selectedCaster(GameObject go)
	{
		// A different caster was selected, so any selected effect on this non-enemy creature is
		// removed.
		if(go != MyGO)
		{
			if(selectedEngkanto != null && Affiliation != Affiliation.enemy)
			{
				selectedEngkanto.PlayerSelected(false, spriteDepth);
				selectedEngkanto = null;
			}
			
			// All four conditions must hold, and canBeSelect being null keeps the marker from
			// being requested a second time.
			if(!hasAttacked && Combat.Manager.currentTurn == Affiliation && canBeSelect == null && Affiliation != Affiliation.enemy)
			{
				canBeSelect = Resource.Manager.RequestObject("CanBeSelectedEffect", selectedEngkantoParent, string.Empty, true).GetComponent<CanBeSelectedEffect>();
				canBeSelect.Play(true, this.gameObject);
			}
			
			PlayIdle();
		}
		else
		{
			// This creature itself was selected, so it gets a single selected effect and stops
			// floating.
			if(selectedEngkanto == null && Affiliation != Affiliation.enemy)
			{
				selectedEngkanto = Resource.Manager.RequestObject("SelectedEngkantoEffect", selectedEngkantoParent, string.Empty, true).GetComponent<SelectedEngkantoEffect>();
				selectedEngkanto.PlayerSelected(true, spriteDepth);
			}
			
			StopIdle();
		}
	}
}
