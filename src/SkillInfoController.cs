/*
 * Shows or hides the skill info panel on each Combat.skillInfoContent event. It fills in the
 * localized skill name and the caster's skill description, then plays the position and scale
 * tweens forward to show the panel or backward to hide it.
 */
using UnityEngine;

public class SkillInfoController : Identity {
	
	private string font = "Futuram";
	public UILabel skillName, skillDesc;
	public TweenPosition skillInfoTpos;
	public TweenScale skillInfoTscale;
	
	public void Awake()
	{
		base.Awake();
		
		skillInfoTpos = GetComponent<TweenPosition>();
		skillInfoTscale = GetComponent<TweenScale>();
	}

	
	/// <summary>
	/// Subscriptions are added here and removed in UnregisterThis.
	/// </summary>
	public override void RegisterThis ()
	{
		Combat.skillInfoContent += skillInfoContent;
	}
	
	public override void UnregisterThis ()
	{
		Combat.skillInfoContent -= skillInfoContent;
	}
	
	public void skillInfoContent(string name, bool boo)
	{
		// Both labels are cleared first, so the hide path leaves them empty.
		skillName.text = string.Empty;
		skillDesc.text = string.Empty;
			
		if(boo && name != string.Empty && Language.manager != null)
		{
			Language.Manager.Localize(name, skillName, font);
			skillDesc.text = Skills.Manager.GetSkillDescription(name, Combat.Manager.caster);
			
			skillInfoTpos.Play(true);
			skillInfoTscale.Play(true);
		}
		else
		{
			skillInfoTpos.Play(false);
			skillInfoTscale.Play(false);
		}
	}
}
