using UnityEngine;

/// <summary>
/// Takes 12 percent of AGI without setting a duration; the inherited removal gives it back.
/// </summary>
public class SmokeSlow : Slow {
	
	public override void PlayAnimation ()
	{
		// AGI 50 gives 6, so AGI becomes 44.
		tempVal = Mathf.RoundToInt(target.AGI *0.12f);
		target.AGI -= tempVal;
	}
}
