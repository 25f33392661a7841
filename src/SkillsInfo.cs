/// <summary>
/// Fills a skill info panel from a skill name, which serves as sprite name, localization key and
/// description key alike. Clear restores the skillbox sprite and empties both labels.
/// </summary>
public class SkillsInfo : UnityEngine.MonoBehaviour {
	public UISprite skillSprite;
	public UILabel skillName;
	public UILabel skillDescription;
	
	public void Clear () 
	{
		skillSprite.spriteName = "skillbox";
		skillSprite.MakePixelPerfect();
		skillName.text = string.Empty;
		skillDescription.text = string.Empty;
	}
	
	public void Initialize(string name, MonsterSheet monSheet)
	{
		skillSprite.spriteName = name;
		skillSprite.MakePixelPerfect();
		Language.Manager.Localize(name, skillName, "Ampersand");
		// The description depends on the given monster sheet as well as the name.
		skillDescription.text = Skills.Manager.GetSkillDescription(name, monSheet);
	}

}
