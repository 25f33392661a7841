/*
 * A MonsterBase whose idle motion is driven by pooled AnimationModule objects held in idleModule.
 * PlayIdle releases any current modules, then starts a float on the sprite and, when a shadow is
 * set, a resize on the shadow; StopIdle only releases them. Idle restarts after initialization, on
 * each turn change and when another object is selected, and it stops when this monster is
 * selected.
 */
using UnityEngine;

public class Siyokoy : MonsterBase {
	
	public GameObject shadow;

	// Use this for initialization
	public override void InitializeMonsterBase () {
		base.InitializeMonsterBase ();
		this.PlayIdle ();
	}
	
	public override void changedTurn(int i){
		base.changedTurn (i);
		this.PlayIdle ();
	}

	public void PlayIdle(){

		// remove previous idleModule stored in array
		for (int i = idleModule.Count - 1; i >= 0; i--) {
			idleModule[i].StopAnimationModule(string.Empty);
			// Without a Resource.Manager, the object is not returned to the pool, but it is still
			// dropped from the list.
			if (Resource.Manager != null) {
				Resource.Manager.ReleaseObject(idleModule[i].gameObject);
			}
			idleModule.Remove (idleModule[i]);
		}

		// request a new idleModule and play
		GameObject tempIdle = Resource.Manager.RequestObject ("MoveToFloat", this.MyTrans, string.Empty, true);
		idleModule.Add (tempIdle.GetComponent<AnimationModule> ());
		idleModule [idleModule.Count - 1].PlayAnimationModule (this.monsterSprite.gameObject, this.monsterSprite.gameObject, string.Empty, 1);

		if(shadow != null){
			// request a new idleModule and play
			tempIdle = Resource.Manager.RequestObject ("MoveToResize", this.MyTrans, string.Empty, true);
			idleModule.Add (tempIdle.GetComponent<AnimationModule> ());
			idleModule [idleModule.Count - 1].PlayAnimationModule (this.shadow.gameObject, this.shadow.gameObject, string.Empty, 1);
		}

	}

	public void StopIdle(){

		// remove previous idleModule stored in array
		for (int i = idleModule.Count - 1; i >= 0; i--) {
			idleModule[i].StopAnimationModule(string.Empty);
			if (Resource.Manager != null) {
				Resource.Manager.ReleaseObject(idleModule[i].gameObject);
			}
			idleModule.Remove (idleModule[i]);
		}

	}

	
	public override void selectedCaster(GameObject go){
		
		// Another object was picked: clear this monster's selected marker unless it is an enemy.
		// Show the can-be-selected marker only on its own turn, before it has attacked, when none
		// is showing and when it is not an enemy.
		if(go != this.MyGO) {
			if (this.selectedEngkanto != null && this.Affiliation != Affiliation.enemy) {
				this.selectedEngkanto.PlayerSelected (false, this.spriteDepth);
				this.selectedEngkanto = null;
			}
			if(this.hasAttacked == false && Combat.Manager.currentTurn == this.Affiliation && this.canBeSelect == null && this.Affiliation != Affiliation.enemy) {
				this.canBeSelect = Resource.Manager.RequestObject ("CanBeSelectedEffect", this.selectedEngkantoParent, string.Empty, true).GetComponent<CanBeSelectedEffect>();
				this.canBeSelect.Play (true, this.gameObject);
			}
			this.PlayIdle();
		}
		else if(go == this.MyGO) {
			// Selecting this monster shows the selected marker once and pauses its idle motion;
			// enemies get no marker.
			if(this.selectedEngkanto == null && this.Affiliation != Affiliation.enemy) {
				this.selectedEngkanto = Resource.Manager.RequestObject ("SelectedEngkantoEffect", this.selectedEngkantoParent, string.Empty, true).GetComponent<SelectedEngkantoEffect>();
				this.selectedEngkanto.PlayerSelected (true, this.spriteDepth);
			}
			this.StopIdle();
		}
		
	}

}
