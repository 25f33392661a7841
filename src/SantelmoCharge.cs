using UnityEngine;

/// <summary>
/// Raises damage by 30 percent, rounded to a whole number: 10 becomes 13.
/// </summary>
public class SantelmoCharge : Charge {
	
	public override float CheckBufferEffect (float dmg, MonsterBase mb)
	{		
		float added = Mathf.RoundToInt(dmg * 0.3f);
		return dmg + added;
	}
}
