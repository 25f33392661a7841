/*
 * Keeps Charge's boost callback hookup, but heals the caster by each damage amount and leaves the
 * damage unchanged.
 */
using UnityEngine;


public class Lifesteal : Charge
{
	public override float CheckBufferEffect (float dmg, MonsterBase mb)
	{
		Debug.Log("HP BEFORE "+caster.HP);
		caster.HP += dmg;
		Debug.Log("HP AFTER "+caster.HP);
		return dmg;
	}
}
