/*
 * Gives Manananggal an idle loop made from an "AnimatedFloater" module with two idle sprites, plus
 * a "MoveToResize" module for an optional shadow. All of these modules live in idleModule.
 * PlayIdle rebuilds the loop from scratch on initialization, on each turn change, and when another
 * caster is picked. StopIdle empties the loop when this caster is picked. selectedCaster swaps the
 * selection effects for non-enemy creatures, and it adds the can-be-selected marker only before
 * this creature has attacked on its side's turn.
 */
using UnityEngine;

public class Manananggal : MonsterBase {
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
		GameObject anim = Resource.Manager.RequestObject("AnimatedFloater", MyTrans, string.Empty, true);
		idleModule.Add(anim.GetComponent<AnimationModule>());
		idleModule[idleModule.Count-1].SetSprites("manananggal_idle1", "manananggal_idle2");
		idleModule[idleModule.Count-1].PlayAnimationModule(monsterSprite.gameObject, monsterSprite.gameObject, string.Empty, 1);

		// The shadow module is added to the same list, so it is cleared along with the floater.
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
		// Any caster other than this one was chosen: remove this creature's selected effect and
		// restart its idle loop.
		if(go != MyGO)
		{
			if(selectedEngkanto != null && Affiliation != Affiliation.enemy)
			{
				selectedEngkanto.PlayerSelected(false, spriteDepth);
				selectedEngkanto = null;
			}
			
			// The marker is requested only once, while canBeSelect is still null.
			if(!hasAttacked && Combat.Manager.currentTurn == Affiliation && canBeSelect == null && Affiliation != Affiliation.enemy)
			{
				canBeSelect = Resource.Manager.RequestObject("CanBeSelectedEffect", selectedEngkantoParent, string.Empty, true).GetComponent<CanBeSelectedEffect>();
				canBeSelect.Play(true, this.gameObject);
			}
			
			PlayIdle();
		}
		else
		{
			// This creature was chosen: it gets one selected effect, and its idle modules are
			// cleared.
			if(selectedEngkanto == null && Affiliation != Affiliation.enemy)
			{
				selectedEngkanto = Resource.Manager.RequestObject("SelectedEngkantoEffect", selectedEngkantoParent, string.Empty, true).GetComponent<SelectedEngkantoEffect>();
				selectedEngkanto.PlayerSelected(true, spriteDepth);
			}
			
			StopIdle();
		}
	}
}
