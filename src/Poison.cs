/*
 * Damage-over-time status whose damage grows on each turn of the afflicted side: 10, 20, 30 and so
 * on, for a duration of 10. Each hit also plays a "MonsterPoisoned" damage flash on the target.
 */
using UnityEngine;


public class Poison : StatusEffectBase {
	
	public override void CheckEffectIteration() {
		base.effectIteration = 1;
		if(target.StatusEffectCount<StatusEffectBase>()<base.effectIteration) {
			ApplyStatusEffect();
		}
		else {
			target.OrderedRemoveStatusAilment<Poison>();
		}
	}
	
	public override void PlayAnimation() {
		base.PlayAnimation();
		base.statusAilmentDuration = 10;
	}
	
	public override void triggerStatus(int i) {
		if(Combat.Manager.currentTurn == target.Affiliation)
		{
			turnCount+=1;
			if(statusEffectValues.StatusEffectDuration(base.statusAilmentDuration)<i) {
				RemoveStatusEffect();
			}
			else if(target!=null) {
				if(target.gameObject.activeSelf==false) {
					RemoveStatusEffect();
				}
				else {
					// turnCount is reset to 0 in RemoveStatusEffect, so a fresh poison starts
					// again at 10.
					target.HP-=(turnCount*10);
					Debug.Log("poison damage: "+(turnCount*10) +" turnCount: "+turnCount+" target: "+target.monstername);
					MonsterDamaged mdamaged = Resource.Manager.RequestObject("MonsterPoisoned",MyTrans,string.Empty,true).GetComponent<MonsterDamaged>();
					// Unparenting frees the flash object from MyTrans. MonsterDamaged then
					// releases it itself after its 0.3-second shake.
					mdamaged.transform.parent = null;
					mdamaged.PlayAnimation(target.gameObject);
					target.DisplayStatusText(this, turnCount*10);
				}
			}
		}
	}
	
	public override void RemoveStatusEffect() {
		turnCount = 0;
		base.RemoveStatusEffect();
	}
}
