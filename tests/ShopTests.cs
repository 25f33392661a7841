/*
 * Drives the shop and profile pages of a started run and checks what a buy, refusal, store
 * purchase or rename leaves in gold, stock, equipment and the creature collection. Shop opens the
 * shop page with a set gold, Buy clicks a tab, its first cell and the popup's Buy button, and Qty
 * reads the held count. The last test checks that a second run on the same prefs folder gets it
 * all back.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Run;

public class ShopTests
{
	/// <summary>A started run on the shop page, with the given gold (earned before, as a save holds it).</summary>
	static Run Shop(int gold, Run run = null)
	{
		// Gold is set after the start and before the page opens, so the page's gold label starts
		// from it.
		run = (run ?? new Run()).Started();
		Game.Manager.PlayerGold = gold;
		run.Host.Send("Menu", "ChangePage", 6);
		run.Host.Wait(1);
		return run;
	}

	/// <summary>
	/// Takes the first entry of the stock check as the held count; the first test shows the shield
	/// going from 4 to 5.
	/// </summary>
	static int Qty(string name) { return Item.Manager.CheckItemStock(name)[0]; }

	/// <summary>Opens a tab (0 engkanto, 1 item, 2 equipment), then its first cell's popup, and buys.</summary>
	static void Buy(Run run, int tab, int times = 1)
	{
		run.Host.Click("Menu/ShopPage/" + new[] { "TabEngkanto", "TabItem", "TabEquipment" }[tab]);
		string popup = tab == 0 ? "EngkantoInfo" : "ItemInfo";
		// Each repeat clicks the cell again so the popup reopens before the next Buy.
		for (int i = 0; i < times; i++)
		{
			run.Host.Click("Menu/ShopPage/Roster/" + (tab == 0 ? "engkanto_item_info" : "shop_item_info"));
			run.Host.Click("Menu/ShopPage/" + popup + "/Buy");
		}
	}

	[Fact]
	public void BuysAnItemAnEquipmentAndAnEngkantoForTheirPrice()
	{
		var run = Shop(500);
		run.Host.Click("Menu/ShopPage/TabItem");
		run.Host.Click("Menu/ShopPage/Roster/shop_item_info");
		// The stock line shows 4 held before the buy, so a single buy fills the limit of 5.
		Assert.Equal("ITEM IN STOCK: 4/5", Text("Menu/ShopPage/ItemInfo/Stock"));
		Assert.Equal("50", Text("Menu/ShopPage/ItemInfo/Price"));
		run.Host.Click("Menu/ShopPage/ItemInfo/Buy");
		Assert.Equal(5, Qty("item_shield"));
		Assert.Equal("450", Text("Menu/ShopPage/Gold"));

		// Equipment costs 80: 450 - 80 = 370.
		Buy(run, 2);
		Assert.Equal(370, Game.Manager.PlayerGold);
		Assert.Contains(Equipment.Manager.equipment, e => e.itemID == 10);
		Buy(run, 0);
		// The engkanto costs 250: 370 - 250 = 120.
		Assert.Equal("120", Text("Menu/ShopPage/Gold"));
		Assert.Equal("santelmo", MonsterCollection.Manager.monSheet.Single().name);
		run.NoErrors();
	}

	/// <summary>A bought engkanto takes a capture id no other creature holds, also after a removal.</summary>
	[Fact]
	public void ABoughtEngkantoTakesAnUnusedId()
	{
		var run = new Run();
		// The saved collection is written before the run starts and holds capture ids 1 and 2.
		Host.Pref("MonstersInfo", "1,kapre,kapre,3,1000,120,80,12,8,4,0,0,0|2,tikbalang,tikbalang,2,500,100,90,10,14,2,0,0,0|");
		Shop(500, run);
		MonsterCollection.Manager.RemoveFromCollection(MonsterCollection.Manager.monSheet[0]);
		// With id 1 removed, one creature is left, so a count-based id of 2 would clash; the new
		// one must take 3.
		Buy(run, 0);
		Assert.Equal(new[] { 2, 3 }, MonsterCollection.Manager.monSheet.Select(m => m.captureID));
		Assert.Equal("tikbalang", MonsterCollection.Manager.monSheet[MonsterCollection.Manager.GetMonsterIndex(2)].name);
		run.NoErrors();
	}

	[Theory]
	[InlineData(500, 1, 2, "item_shield", 5, 450)]  // the second buy is past the limit of 5
	[InlineData(200, 0, 1, "santelmo", 0, 200)]     // 250 is more than the gold
	public void RefusesPastTheLimitOrWithoutTheGold(int gold, int tab, int times, string name, int qty, int goldAfter)
	{
		var run = Shop(gold);
		Buy(run, tab, times);
		Assert.Equal(qty, Qty(name));
		Assert.Equal(goldAfter, Game.Manager.PlayerGold);
		// Neither case may leave a creature: the item case buys none, and the engkanto case is
		// refused.
		Assert.Empty(MonsterCollection.Manager.monSheet);
		run.NoErrors();
	}

	[Fact]
	public void FolkstonesAreAddedOnlyWhenTheStoreAnswersPaid()
	{
		var run = Shop(10);
		Assert.Equal("$4.99", Text("Menu/ShopPage/Folkstones2/Cost"));
		run.Host.Click("Menu/ShopPage/Folkstones2/Buy");
		Assert.Equal("PURCHASE FAILED", Text("Menu/ShopPage/Folkstones2/Buy/Label"));
		Assert.Equal(10, Game.Manager.PlayerGold);
		Assert.False(Game.Manager.ispurchasing);
		// After a failure, the label goes back to its resting text within 1.2 seconds.
		run.Host.Wait(1.2f);
		Assert.Equal("BUY NOW", Text("Menu/ShopPage/Folkstones2/Buy/Label"));

		Store.AnswerPaid = true;
		run.Host.Click("Menu/ShopPage/Folkstones2/Buy");
		// AnswerPaid is static, so it is reset right away for the tests that follow.
		Store.AnswerPaid = false;
		Assert.Equal("PURCHASE COMPLETED", Text("Menu/ShopPage/Folkstones2/Buy/Label"));
		// A paid answer adds 600 to the 10 gold held.
		Assert.Equal("610", Text("Menu/ShopPage/Gold"));
		run.NoErrors();
	}

	[Fact]
	public void ProfileRenamesChoosesGenderAndShowsTheInventory()
	{
		var run = new Run().Started();
		run.Host.Send("Menu", "ChangePage", 7);
		var cells = Host.Find("Menu/ProfilePage/Inventory").GetComponentsInChildren<InventorySelection>();
		// Only non-engkanto items with a quantity above zero get an inventory cell.
		Assert.Equal(Item.Manager.itemSheet.Count(i => i.itemType != ItemType.engkanto && i.itemQty > 0), cells.Length);
		run.Host.Click("Menu/ProfilePage/Inventory/inventory_icon");
		Assert.Equal("3/10", Text("Menu/ProfilePage/ItemInfo/Count"));
		Assert.Equal("Herb Potion", Text("Menu/ProfilePage/ItemInfo/Name"));

		run.Host.Click("Menu/ProfilePage/Edit");
		run.Host.Send("Menu/ProfilePage", "SubmitPlayerName", "Dayang");
		run.Host.Click("Menu/ProfilePage/Popup/Gender/Female");
		Assert.Equal("Dayang", Text("Menu/ProfilePage/Name"));
		Assert.Equal("Dayang", Game.Manager.PlayerName);
		Assert.True(Host.Find("Menu/ProfilePage/Popup/Gender/Female").GetComponent<UICheckbox>().isChecked);
		Assert.NotNull(Host.Find("Menu/ProfilePage/Popup/Avatar/FemaleAvatar"));
		run.Host.Key(KeyCode.Escape);
		Assert.Equal(MenuPage.main, run.Page);
		run.NoErrors();
	}

	[Fact]
	public void CollectionItemsEquipmentGoldAndNameAreKeptForTheNextRun()
	{
		var run = new Run();
		// A creature whose base stat is not a whole number.
		Monster.Manager.monSheet.Find(m => m.name == "santelmo").baseAgi = 30.5f;
		Shop(900, run);
		Buy(run, 0);
		Buy(run, 2);
		Buy(run, 1);
		run.Host.Send("Menu/ProfilePage", "SubmitPlayerName", "Dayang");

		// Next starts on the same prefs folder, so everything here comes from the first run's
		// save.
		var next = run.Next().Started();
		Assert.Equal(900 - 250 - 80 - 50, Game.Manager.PlayerGold);
		Assert.Equal("Dayang", Game.Manager.PlayerName);
		MonsterSheet santelmo = MonsterCollection.Manager.monSheet.Single();
		Assert.Equal(30.5f, santelmo.baseAgi);
		Assert.Equal(new[] { 5, 1, 1 }, new[] { Qty("item_shield"), Qty("equip_amulet"), Qty("santelmo") });
		Assert.Equal(10, Equipment.Manager.equipment.Single().itemID);
		next.NoErrors();
	}
}
