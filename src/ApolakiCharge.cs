/*
 * Raises damage by a rounded 150 percent, so 10 becomes 10 + 15 = 25.
 */
using UnityEngine;

public class ApolakiCharge : Charge {

	public override float CheckBufferEffect (float dmg, MonsterBase mb)
	{		
		return dmg + Mathf.RoundToInt(dmg * 1.5f);
	}
}
