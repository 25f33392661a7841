// The shop (page 6) and the player's profile (page 7): their controllers with the inspector values,
// tab and buy buttons, purchase popups, folkstone buttons, and the profile's popup and item grid.
using UnityEngine;
using static SceneKit;

public static partial class MainGame
{
	/// <summary>
	/// Builds the shop page from the fonts and controller down to the two purchase popups, then
	/// adds the page to the menu's parts as its last step.
	/// </summary>
	static partial void BuildShop()
	{
		// Font registers each font under Fonts/ only when nothing loads from that path, so calling
		// it again with the same name keeps the first one.
		Font("Charlemagne");
		Font("Futuram");
		var shop = Obj<ShopController>("ShopPage", MenuRoot);
		GameObject page = shop.gameObject;
		shop.menuPage = MenuPage.shop;
		shop.shopTweener = Obj<TweenPosition>("Panel", page);
		shop.shopTweener.enabled = false;
		shop.playerGold = Obj<UILabel>("Gold", page);
		shop.rosterParent = Obj("Roster", page).transform;
		string[] tabs = { "TabEngkanto", "TabItem", "TabEquipment" };
		// Each tab button's first target gets ReleaseRoster, and Also appends a second target that
		// gets PopulateRoster with the tab's index: 0 for TabEngkanto, 1 for TabItem, 2 for
		// TabEquipment.
		for (int i = 0; i < tabs.Length; i++) Also(Button(tabs[i], page, page, "ReleaseRoster"), page, "PopulateRoster", i);
		shop.backButton = Button("Back", page, page, "UnTweenShop");

		// A featured item bought with one tap, and an offer cell that selects its item for the Buy
		// button beside it.
		var special = Obj<ShopBtnController>("Special", page);
		// itemname holds the item's key string, while itemName, set on the next line, is the label
		// that shows it.
		special.itemname = "item_cureVial";
		special.itemName = Obj<UILabel>("Name", special.gameObject);
		special.itemDesc = Obj<UILabel>("Desc", special.gameObject);
		special.itemCount = Obj<UILabel>("Count", special.gameObject);
		special.inventoryCount = Obj<UILabel>("Storage", special.gameObject);
		special.itemCost = Obj<UILabel>("Cost", special.gameObject);
		special.itemSprite = Obj<UISprite>("Icon", special.gameObject);
		// playerGoldUi is given the page object itself rather than the Gold label made above.
		special.playerGoldUi = page;
		Button("Buy", special.gameObject, special.gameObject, "PurchaseItem");
		var offer = Obj<ShopSelection>("Offer", page);
		offer.itemName = "item_runeOfRage";
		offer.descriptiveName = "Rune of Rage";
		offer.itemPrice = 60;
		offer.shopController = shop;
		Obj<UISprite>("Bg", offer.gameObject);
		// The checkbox's check sprite is a child of the offer cell, so the cell shows a tick when
		// it is selected.
		offer.gameObject.AddComponent<UICheckbox>().checkSprite = Obj<UISprite>("Check", offer.gameObject);
		offer.gameObject.AddComponent<BoxCollider>();
		// OfferBuy is a separate button on the page. It sends the page ContinueItemPurchase for
		// whatever the offer cell selected.
		Button("OfferBuy", page, page, "ContinueItemPurchase");

		// Builds three folkstone buttons, Folkstones1 to Folkstones3, and each one's itemname
		// matches its object name.
		for (int i = 1; i <= 3; i++)
		{
			var stones = Obj<FolkstoneBtnController>("Folkstones" + i, page);
			stones.itemname = "Folkstones" + i;
			stones.itemName = Obj<UILabel>("Name", stones.gameObject);
			stones.itemDesc = Obj<UILabel>("Desc", stones.gameObject);
			stones.inventoryCount = Obj<UILabel>("Amount", stones.gameObject);
			stones.itemCost = Obj<UILabel>("Cost", stones.gameObject);
			stones.itemSprite = Obj<UISprite>("Icon", stones.gameObject);
			GameObject buy = Button("Buy", stones.gameObject, stones.gameObject, "PurchaseFolkstones");
			// Takes the first UILabel found on the Buy button or under it, and the next line adds
			// a background sprite to the same button.
			stones.buttonLabel = buy.GetComponentInChildren<UILabel>();
			stones.buttonBG = buy.AddComponent<UISprite>();
			stones.playerGoldUi = page;
		}

		// The item's purchase popup: its Buy continues the purchase and closes it.
		var itemInfo = Obj<PurchaseItemInfo>("ItemInfo", page);
		GameObject info = itemInfo.gameObject;
		itemInfo.itemNameLabel = Obj<UILabel>("Name", info);
		itemInfo.descNameLabel = Obj<UILabel>("Desc", info);
		itemInfo.itemPriceLabel = Obj<UILabel>("Price", info);
		itemInfo.itemQty = Obj<UILabel>("Stock", info);
		itemInfo.itemIcon = Obj<UISprite>("Icon", info);
		Popup(info, out itemInfo.itemTpos, out itemInfo.itemTscale);
		// A tap on Buy sends ContinueItemPurchase to the page, and its appended second target
		// sends CancelItemPurchase to the popup, which closes it.
		Also(Button("Buy", info, page, "ContinueItemPurchase"), info, "CancelItemPurchase");
		Button("Cancel", info, info, "CancelItemPurchase");
		shop.itemInfo = itemInfo;

		// The engkanto's purchase popup: element, stats, skills, and a Buy that shows "owned".
		var monInfo = Obj<PurchaseEngkantoInfo>("EngkantoInfo", page);
		info = monInfo.gameObject;
		monInfo.itemNameLabel = Obj<UILabel>("Name", info);
		monInfo.descNameLabel = Obj<UILabel>("Desc", info);
		monInfo.itemPriceLabel = Obj<UILabel>("Price", info);
		monInfo.itemIcon = Obj<UISprite>("Icon", info);
		monInfo.elementalIcon = Obj<UISprite>("Element", info);
		Popup(info, out monInfo.itemTpos, out monInfo.itemTscale);
		GameObject monBuy = Button("Buy", info, page, "ContinueEngkantoPurchase");
		Also(monBuy, info, "CancelEngkantoPurchase");
		// buyButton, buyBtn and disabledBuy give the popup the Buy's sprite, the collider fetched
		// from it, and a grey colour.
		monInfo.buyButton = monBuy.AddComponent<UISprite>();
		monInfo.buyBtn = monBuy.GetComponent<BoxCollider>();
		monInfo.disabledBuy = new Color(0.5f, 0.5f, 0.5f, 1f);
		Button("Cancel", info, info, "CancelEngkantoPurchase");
		string[] stats = { "HP", "SP", "STR", "AGI" };
		monInfo.statsSlider = new UISlider[stats.Length];
		monInfo.skillCheckbox = new UICheckbox[4];
		monInfo.skillsIcon = new UISprite[4];
		// The loop runs to 4, which matches the four entries in stats, so each stat slider lines
		// up with one skill button.
		for (int i = 0; i < 4; i++)
		{
			monInfo.statsSlider[i] = Obj<UISlider>(stats[i], info);
			GameObject skill = Button("Skill" + (i + 1), info, info, "SkillSelected", i);
			monInfo.skillCheckbox[i] = skill.AddComponent<UICheckbox>();
			// All four skill checkboxes share the popup as their radio root, so checking one skill
			// unchecks the others.
			monInfo.skillCheckbox[i].radioButtonRoot = info.transform;
			monInfo.skillsIcon[i] = Obj<UISprite>("Icon", skill);
		}
		monInfo.skillName = Obj<UILabel>("SkillName", info);
		monInfo.skillTarg = Obj<UILabel>("SkillTarg", info);
		monInfo.skillTarget = Obj<UILabel>("SkillTarget", info);
		monInfo.skillDesc = Obj<UILabel>("SkillDesc", info);
		shop.engkantoInfo = monInfo;

		MenuManager.partsList.Add(page);
	}

	static partial void BuildProfile()
	{
		var profile = Obj<PlayerProfileController>("ProfilePage", MenuRoot);
		GameObject page = profile.gameObject;
		profile.menuPage = MenuPage.profile;
		profile.label = Obj<UILabel>("Name", page);
		var grid = Obj<UIDraggablePanelEdited>("Inventory", page);
		profile.uiDragPanel = grid;
		profile.rosterParent = grid.transform;
		profile.bg = Obj("ItemInfo", page);
		profile.itemName = Obj<UILabel>("Name", profile.bg);
		profile.itemDesc = Obj<UILabel>("Desc", profile.bg);
		profile.itemCount = Obj<UILabel>("Count", profile.bg);
		// Edit and Done both send EditProfile to the page. The page tells them apart by param 0
		// for Edit and 1 for Done.
		Button("Edit", page, page, "EditProfile", 0);
		// Back sends ChangePage 1 to the menu root, and id 1 is the Main page in the menu bar's
		// ids.
		profile.backButton = Button("Back", page, MenuRoot, "ChangePage", 1);

		// The edit popup: the name (its input sends SubmitPlayerName), the gender and the avatar.
		var popup = Obj<TweenScale>("Popup", page);
		popup.enabled = false;
		profile.profilePop = popup;
		profile.labelProfile = Obj<UILabel>("Name", popup.gameObject);
		profile.profileParent = Obj("Avatar", popup.gameObject).transform;
		var gender = Obj("Gender", popup.gameObject);
		// Male sends SetGender 0 and Female sends SetGender 1. Both checkboxes share the Gender
		// root, so they act as one radio pair.
		profile.male = Gender(Button("Male", gender, page, "SetGender", 0), gender);
		profile.female = Gender(Button("Female", gender, page, "SetGender", 1), gender);
		Button("Done", popup.gameObject, page, "EditProfile", 1);

		MenuManager.partsList.Add(page);
	}

	static UICheckbox Gender(GameObject button, GameObject root)
	{
		var check = button.AddComponent<UICheckbox>();
		// startsChecked is false, so neither gender is ticked until one of them is chosen.
		check.startsChecked = false;
		check.radioButtonRoot = root.transform;
		return check;
	}

	/// <summary>A popup's open tweens, off until it is opened.</summary>
	static void Popup(GameObject popup, out TweenPosition position, out TweenScale scale)
	{
		position = popup.AddComponent<TweenPosition>();
		scale = popup.AddComponent<TweenScale>();
		// Both tweens start disabled, so the popup stays still until something enables them.
		position.enabled = scale.enabled = false;
	}

	/// <summary>One more target of a scene button: a tap also sends method (with param) to target.</summary>
	static GameObject Also(GameObject button, GameObject target, string method, int param = 0)
	{
		var e = button.GetComponent<UIButtonEvent>();
		// Appending builds a new array with the new target last, and the existing targets keep
		// their order. The button must already have a UIButtonEvent whose targets array is not
		// null.
		e.targets = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Append(e.targets, new TargetObject { target = target, functionName = method, param = param }));
		return button;
	}

	static void Font(string name)
	{
		if (Resources.Load("Fonts/" + name) == null) Resources.Add("Fonts/" + name, Obj<UIFont>(name, null).gameObject);
	}
}
