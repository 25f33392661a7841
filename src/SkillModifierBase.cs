/*
 * A pooled stat modifier from a skill. Initializer binds caster and target, loads SkillModifier
 * values under the skill's name and runs the PlayAnimation hook. On each turn change it removes
 * itself once the turn value passes Duration or the target has been deactivated. RemoveStatChanges
 * unsubscribes and returns the object to the pool.
 */
using UnityEngine;

public class SkillModifierBase : Identity {
	protected SkillModifier skillModifier;
	public string skillname;
	public string soundClip;
	public MonsterBase caster;
	public MonsterBase target;
	
	/// <summary>
	/// The modifier already hears turn changes: OnEnable registered it when the pool handed it out.
	/// </summary>
	public void Initializer(string sname, MonsterBase cas, MonsterBase tar){
		caster = cas;
		target = tar;
		skillname = sname;
		
		skillModifier = new SkillModifier();
		skillModifier.Initialize(skillname);
		
		PlayAnimation();
	}
	
	public override void RegisterThis (){
		Combat.changedTurn += changedTurn;
	}
	
	public override void UnregisterThis (){
		if(Combat.Manager.CT != null){
			Combat.changedTurn -= changedTurn;
		}
	}
	
	public virtual void PlayAnimation(){}
	public virtual void changedTurn(int i){
		if (skillModifier.Duration < i){
			RemoveStatChanges();
		}
		
		if(target != null && !target.gameObject.activeSelf){
			RemoveStatChanges();
		}
	}
	
	public virtual void RemoveStatChanges(){
		UnregisterThis();
		if(Resource.Manager != null)
		Resource.Manager.ReleaseObject(gameObject);
	}
}
