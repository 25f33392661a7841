/*
 * Fills the engkanto purchase panel for one monster. It sets the buy button state from owned
 * stock, the element icon, localized name and description, price, skill icons and four stat bars,
 * then plays the panel's show tweens. SkillSelected reads the skill list and icon name stored by
 * that call, so it must run only after a monster has been shown. CancelEngkantoPurchase plays the
 * tweens in reverse.
 */
using UnityEngine;

public class PurchaseEngkantoInfo : Identity
{
	public UILabel itemNameLabel;
	public UILabel descNameLabel;
	public UILabel itemPriceLabel;
	
	public UISprite itemIcon;
	public UISprite elementalIcon;
	
	public TweenPosition itemTpos;
	public TweenScale itemTscale;
	
	public UISprite buyButton;
	public BoxCollider buyBtn;
	public Color disabledBuy;
	
	public UICheckbox[] skillCheckbox;
	public UISprite[] skillsIcon;
	public UISlider[] statsSlider;
	
	public string[] engkantoSkills;
	public UILabel skillName;
	public UILabel skillTarg;
	public UILabel skillTarget;
	public UILabel skillDesc;
	
	public void SelectedEngkantoPurchase(string name, string dName, int price, int qty)
	{
		// The button is greyed out and its collider disabled once the first stock value reaches or
		// passes the second.
		int[] ownedItems = Item.Manager.CheckItemStock(name);
		if(ownedItems[0] >= ownedItems[1])
		{	//FULL OR EXCEED
			buyButton.spriteName = "button-owned";
			buyButton.color = disabledBuy;
			buyBtn.enabled = false;
		}
		else
		{
			buyButton.spriteName = "button-buy";
			buyButton.color = Color.white;
			buyBtn.enabled = true;
		}
		
		// An empty element sprite name hides the element icon.
		if(EngkantoUtil.GetElementSpriteName((ElementAffinity)(int)Monster.Manager.GetMonsterInfo(name, MonsterInfoType.element)) == string.Empty)
			elementalIcon.enabled = false;
		else
			elementalIcon.spriteName = EngkantoUtil.GetElementSpriteName((ElementAffinity)(int)Monster.Manager.GetMonsterInfo(name, MonsterInfoType.element));
		elementalIcon.MakePixelPerfect();
		itemIcon.spriteName = name;
		itemIcon.MakePixelPerfect();
		Language.Manager.Localize(dName, itemNameLabel, "Charlemagne");
		Language.Manager.Localize(name+"_desc", descNameLabel, string.Empty);
		itemPriceLabel.text = price+string.Empty;
		
		itemTpos.Play(true);
		itemTscale.Play(true);
		
		// The loop below reads this list by icon index, so it needs at least as many entries as
		// skillsIcon. Every checkbox is reset to unchecked.
		engkantoSkills = (string[])Monster.Manager.GetMonsterInfo(name, MonsterInfoType.skill_list);
		
		for(int i = 0; i < skillsIcon.Length; i++)
		{
			skillsIcon[i].spriteName = engkantoSkills[i];
			skillCheckbox[i].isChecked = false;
		}
		
		//pre-init
		float hp = (float)Monster.Manager.GetMonsterInfo(name, MonsterInfoType.baseHealth);
		float sp = (float)Monster.Manager.GetMonsterInfo(name, MonsterInfoType.baseStamina);
		float str = (float)Monster.Manager.GetMonsterInfo(name, MonsterInfoType.baseStrength); 
		float agi = (float)Monster.Manager.GetMonsterInfo(name, MonsterInfoType.baseAgility);
		
		// Stats are scaled to the slider's 0–1 range. For example, a base health of 400 gives 400
		// / 800 = 0.5, and a strength of 50 gives 50 / 100 = 0.5.
		statsSlider[0].sliderValue = hp / 800f;
		statsSlider[1].sliderValue = sp / 800f;
		statsSlider[2].sliderValue = str / 100f;
		statsSlider[3].sliderValue = agi / 100f;
		
		// The skill detail labels are blanked until a skill is picked.
		skillName.text = string.Empty;
		skillTarg.text = string.Empty;
		skillTarget.text = string.Empty;
		skillDesc.text = string.Empty;
	}
	
	/// <summary>
	/// id indexes the stored skill list. The monster sheet row is found through
	/// itemIcon.spriteName, which holds the monster name set by SelectedEngkantoPurchase.
	/// </summary>
	public void SkillSelected(int id)
	{
		Language.Manager.Localize("Target:", skillTarg, "Futuram");
		Language.Manager.Localize(engkantoSkills[id], skillName, "Futuram");
		skillDesc.text = Skills.Manager.GetSkillDescription(engkantoSkills[id], Monster.Manager.monSheet[Monster.Manager.MonsterInfo(itemIcon.spriteName)]);
	}
	
	public void CancelEngkantoPurchase()
	{
		itemTpos.Play(false);
		itemTscale.Play(false);
	}
}
