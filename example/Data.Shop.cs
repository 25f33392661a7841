// The shop's data: the item sheet (the battle's six items, the equipment and the engkantos on sale),
// the pooled cells of the shop and the profile, and their texts. Rows are in itemID order, as the
// sheet is kept sorted (Item.SortItemsByID): the in-battle shop's rows (ItemType.shop) first.
using UnityEngine;
using static SceneKit;

public static partial class Data
{
	static partial void Shop(Sheets s)
	{
		Row(s, 1, "item_herbPotion", "Herb Potion", ItemType.shop, 3, 10, 20, TargetType.single, SkillType.heal, hp: 100);
		Row(s, 2, "item_healingScroll", "Healing Scroll", ItemType.shop, 1, 5, 40, TargetType.multi, SkillType.heal, hp: 80);
		Row(s, 3, "item_shield", "Shield", ItemType.item, 4, 5, 50, TargetType.single, SkillType.heal);
		Row(s, 4, "item_runeOfRage", "Rune of Rage", ItemType.item, 1, 5, 60, TargetType.single, SkillType.heal, str: 10);
		Row(s, 5, "item_cureVial", "Cure Vial", ItemType.item, 2, 5, 30, TargetType.single, SkillType.heal);
		Row(s, 6, "item_captureScroll", "Capture Scroll", ItemType.item, 1, 3, 100, TargetType.single, SkillType.damage);
		Row(s, 10, "equip_amulet", "Anting-anting", ItemType.equipment, 0, 1, 80, TargetType.self, SkillType.heal, hp: 50);
		Row(s, 11, "equip_kampilan", "Kampilan", ItemType.equipment, 0, 1, 150, TargetType.self, SkillType.damage, str: 8);
		Row(s, 20, "santelmo", "Santelmo", ItemType.engkanto, 0, 1, 250, TargetType.self, SkillType.damage);
		Row(s, 21, "sirena", "Sirena", ItemType.engkanto, 0, 1, 200, TargetType.self, SkillType.heal);
		s.Items.Sort();

		s.Text("Folkstones1", "Pouch of Folkstones");
		s.Text("Folkstones2", "Sack of Folkstones");
		s.Text("Folkstones3", "Chest of Folkstones");
		for (int i = 1; i <= 3; i++) s.Text("Folkstones" + i + "_desc", "Folkstones from the store.");

		s.Pooled<EngkantoItemSelection>("engkanto_item_info", 2, c => Cell(c, "OpenEngkantoInfo"));
		s.Pooled<ShopItemSelection>("shop_item_info", 4, c => Cell(c, "OpenItemInfo"));
		s.Pooled<InGameShopItemSelection>("inshop_item_info", 2, c => Cell(c, "OpenInfo"));
		s.Pooled<InventorySelection>("inventory_icon", 6, c => {
			c.uiCheckBox = c.gameObject.AddComponent<UICheckbox>();
			c.uiCheckBox.startsChecked = false;
			c.gameObject.AddComponent<UIDragPanelContentsEdited>();
			c.gameObject.AddComponent<BoxCollider>();
		});
		s.Pooled<UISprite>("MaleAvatar", 1, a => a.spriteName = "avatar-male");
		s.Pooled<UISprite>("FemaleAvatar", 1, a => a.spriteName = "avatar-female");
	}

	static void Row(Sheets s, int id, string name, string shown, ItemType type, int qty, int limit, int price, TargetType target, SkillType skill, int hp = 0, int str = 0)
	{
		s.Item(new ItemSheet { itemID = id, itemName = name, descriptiveName = shown, itemType = type, itemQty = qty, itemLimit = limit, itemPrice = price, targetType = target, skillType = skill, hpVal = hp, strVal = str });
		s.Text(name, shown);
		s.Text(name + "_desc", shown + ", sold in the shop.");
	}

	/// <summary>A shop cell: its check box, and a tap that sends method to the cell itself.</summary>
	static void Cell(Component cell, string method)
	{
		cell.gameObject.AddComponent<UICheckbox>().startsChecked = false;
		cell.gameObject.AddComponent<BoxCollider>();
		var tap = cell.gameObject.AddComponent<UIButtonEvent>();
		tap.trigger = UIButtonEvent.Trigger.OnClick;
		tap.ButtonFrequency = 0f;
		tap.targets = new[] { new TargetObject { target = cell.gameObject, functionName = method } };
	}
}
