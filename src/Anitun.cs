/*
 * Gives this monster a looping idle float and shadow resize animation. The animation is rebuilt on
 * setup, on every turn change and whenever another unit becomes the caster. It is torn down while
 * this unit itself is the selected caster. PlayIdle and StopIdle share the inherited idleModule
 * list, and each releases any modules still in it before doing its own work.
 */
using UnityEngine;

public class Anitun : MonsterBase
{
	/// <summary>
	/// Optional shadow object; when it is null, only the float animation is played.
	/// </summary>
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
	
	/// <summary>
	/// Rebuilds idle from scratch so repeated calls never stack modules. It walks the list
	/// backwards so that removing entries does not shift the indices still to be visited.
	/// </summary>
	public void PlayIdle()
	{
		for(int i = idleModule.Count-1; i>= 0; i--)
		{
			idleModule[i].StopAnimationModule(string.Empty);
			if(Resource.Manager != null) Resource.Manager.ReleaseObject(idleModule[i].gameObject);
			idleModule.Remove(idleModule[i]);
		}
		
		// The float module is parented to this monster and drives the sprite object as both source
		// and target.
		GameObject go = Resource.Manager.RequestObject("MoveToFloat", MyTrans,string.Empty, true);
		idleModule.Add(go.GetComponent<AnimationModule>());
		
		// SetOffset is sent without requiring a receiver, so a module lacking that method still
		// plays with its own offset.
		idleModule[idleModule.Count-1].SendMessage("SetOffset", 7f, SendMessageOptions.DontRequireReceiver);
		idleModule[idleModule.Count-1].PlayAnimationModule(monsterSprite.gameObject, 
						monsterSprite.gameObject, string.Empty, 1);

		// The resize module is appended after the float one, so both end up in idleModule and are
		// released together on the next rebuild or stop.
		if(shadow != null)
		{
			go = Resource.Manager.RequestObject("MoveToResize", MyTrans,string.Empty, true);
			idleModule.Add(go.GetComponent<AnimationModule>());
			idleModule[idleModule.Count-1].PlayAnimationModule(shadow, 
										shadow, string.Empty, 1);
		}
	}
	
	public void StopIdle()
	{
		for(int i = idleModule.Count-1; i>= 0; i--)
		{
			idleModule[i].StopAnimationModule(string.Empty);
			if(Resource.Manager != null) Resource.Manager.ReleaseObject(idleModule[i].gameObject);
			idleModule.Remove(idleModule[i]);
		}
	}
	
	/// <summary>
	/// When another unit is chosen, this unit drops its own selected marker if it is not an enemy.
	/// It shows the can-be-selected marker only if it has not attacked yet and it is its side's
	/// turn.
	/// </summary>
	public override void selectedCaster(GameObject go)
	{
		if(go != MyGO)
		{
			if(selectedEngkanto != null && Affiliation != Affiliation.enemy)
			{
				selectedEngkanto.PlayerSelected(false, spriteDepth);
				selectedEngkanto = null;
			}
			if(hasAttacked == false && Combat.Manager.currentTurn == Affiliation)
			{
				if(canBeSelect == null && Affiliation != Affiliation.enemy)
				{
					canBeSelect = Resource.Manager.RequestObject("CanBeSelectedEffect", selectedEngkantoParent, string.Empty, true).GetComponent<CanBeSelectedEffect>();
					canBeSelect.Play(true, base.gameObject);
				}
			}
			
			// Idle resumes whenever this unit is not the caster.
			PlayIdle();
		}
		else if(go == MyGO)
		{
			if(selectedEngkanto == null && Affiliation != Affiliation.enemy)
			{
				selectedEngkanto = Resource.Manager.RequestObject("SelectedEngkantoEffect", selectedEngkantoParent, string.Empty, true).GetComponent<SelectedEngkantoEffect>();
				selectedEngkanto.PlayerSelected(true, spriteDepth);
			}
			
			// Idle is stopped while this unit is the caster, so the float does not run alongside
			// its selected state.
			StopIdle();
		}
	}
}
