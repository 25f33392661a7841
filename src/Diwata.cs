/*
 * Keeps Diwata in a floating idle loop built from AnimationModules held in idleModule. PlayIdle
 * always tears down the current list before it builds a new one, so calling it again is harmless.
 * It runs on initialization, on every turn change, and whenever another caster is selected.
 * Selecting this caster calls StopIdle instead, which leaves the creature still. selectedCaster
 * also handles the selected and can-be-selected effects, but only for non-enemy creatures.
 */
using UnityEngine;

public class Diwata : MonsterBase {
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
		idleModule[idleModule.Count-1].SendMessage("SetOffset", 7f, SendMessageOptions.DontRequireReceiver);
		idleModule[idleModule.Count-1].PlayAnimationModule(monsterSprite.gameObject, monsterSprite.gameObject, string.Empty, 1);

		// When shadow is set, it gets its own "MoveToResize" module in the same list, so both
		// clearing loops remove it too.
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
		// Another caster was picked, so this creature drops its own selected effect. If it has not
		// attacked yet and it is its side's turn, it is marked selectable.
		if(go != MyGO)
		{
			if(selectedEngkanto != null && Affiliation != Affiliation.enemy)
			{
				selectedEngkanto.PlayerSelected(false, spriteDepth);
				selectedEngkanto = null;
			}
			
			// The canBeSelect == null check stops the effect from being requested twice.
			if(!hasAttacked && Combat.Manager.currentTurn == Affiliation && canBeSelect == null && Affiliation != Affiliation.enemy)
			{
				canBeSelect = Resource.Manager.RequestObject("CanBeSelectedEffect", selectedEngkantoParent, string.Empty, true).GetComponent<CanBeSelectedEffect>();
				canBeSelect.Play(true, this.gameObject);
			}
			
			PlayIdle();
		}
		else
		{
			// This caster was picked: the selected effect is created only once, and the idle loop
			// stops.
			if(selectedEngkanto == null && Affiliation != Affiliation.enemy)
			{
				selectedEngkanto = Resource.Manager.RequestObject("SelectedEngkantoEffect", selectedEngkantoParent, string.Empty, true).GetComponent<SelectedEngkantoEffect>();
				selectedEngkanto.PlayerSelected(true, spriteDepth);
			}
			
			StopIdle();
		}
	}
}
