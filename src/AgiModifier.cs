using UnityEngine;

public class AgiModifier : SkillModifierBase {
	
	float temp;
	
	public override void PlayAnimation()
	{
		// The added amount is stored so exactly the same amount comes off later, even if AGI
		// changes in between.
		temp = target.AGI * (skillModifier.ModAGI/100f);
		target.AGI += temp;
	}
	
	public override void RemoveStatChanges()
	{
		target.AGI -= temp;
		base.RemoveStatChanges();
	}
}
