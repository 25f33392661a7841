using System.Linq;
using UnityEngine;
using Xunit;
using static Run;

public class ItemsTests
{
	/// <summary>A run in a battle, entered as the host's BattleEntry does ("MISSION PARTY"), with the
	/// herb potion's stock and the gold given (saved before the start).</summary>
	static Run Battle(string spec, int potions = 3, int gold = 0)
	{
		var run = new Run();
		run.Host.Wait(2);
		Game.Manager.PlayerGold = gold;
		Item.Manager.itemSheet[0].itemQty = potions;
		run.Host.Send("BattleEntry", "Enter", spec);
		run.Host.Wait(1);
		return run;
	}

	static MonsterBase Enemy { get { return CombatSetup.Manager.EnemyParty[0]; } }

	static void Pass(Run run)
	{
		run.Host.Click("Battle/UI/Upper/Pause");
		run.Host.Click("Battle/UI/Pause/Pass");
		run.Host.Wait(3);
	}

	/// <summary>A potion with stock heals its target by 30% of the base HP, once, and ends the turn;
	/// it stays used in a later start. With no stock it selects nothing.</summary>
	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void AnItemWithStockIsUsedOnItsTargetAndEndsTheTurn(int stock, bool used)
	{
		var run = Battle("luzon5 kapre:5,sirena:5", stock);
		MonsterBase kapre = Party[0], sirena = Party[1];
		sirena.HP = 50;
		Assert.Equal(stock.ToString(), Text("Battle/UI/Lower/Items/Item1/Qty"));
		run.Host.Click("Battle/UI/Lower/Items/Item1");
		run.Host.Click(Host.PathOf(sirena.transform));
		run.Host.Click(Host.PathOf(kapre.transform));
		run.Host.Wait(0.5f);
		Assert.Equal(used ? 50 + Mathf.Round(sirena.BaseHP * 0.3f) : 50, sirena.HP);
		Assert.Equal("0", Text("Battle/UI/Lower/Items/Item1/Qty"));
		run.Host.Wait(1);
		Assert.Equal(used ? 1 : 0, Combat.Manager.turnCount);
		run.NoErrors();
		if (!used) return;
		var again = run.Next();
		again.Host.Wait(2);
		Assert.Equal(0, Item.Manager.CheckItemStock("item_herbPotion")[0]);
	}

	/// <summary>The shop's card buys a potion for its price once, into the item bar; too little gold or
	/// a full stock is refused.</summary>
	[Theory]
	[InlineData(3, 20, true)]
	[InlineData(3, 19, false)]
	[InlineData(10, 100, false)]
	public void TheBattleShopSellsWithinGoldAndLimit(int potions, int gold, bool bought)
	{
		var run = Battle("luzon5 kapre:5", potions, gold);
		run.Host.Click("Battle/UI/Upper/Shop");
		run.Host.Wait(0.5f);
		Assert.Equal(new[] { "item_herbPotion", "item_healingScroll" },
			Host.Find("Battle/UI/Shop/BattleShop/Roster").GetComponentsInChildren<InGameShopItemSelection>().Select(c => c.itemName));
		run.Host.Click("Battle/UI/Shop/BattleShop/Roster/inshop_item_info");
		run.Host.Click("Battle/UI/Shop/BattleShop/ItemInfo/Buy");
		int qty = bought ? potions + 1 : potions;
		Assert.Equal(bought ? gold - 20 : gold, Game.Manager.PlayerGold);
		Assert.Equal(Game.Manager.PlayerGold.ToString(), Text("Battle/UI/Shop/Gold"));
		Assert.Equal(qty.ToString(), Text("Battle/UI/Lower/Items/Item1/Qty"));
		Assert.Equal("ITEM IN STOCK: " + qty + "/10", Text("Battle/UI/Shop/BattleShop/ItemInfo/Stock"));
		run.NoErrors();
	}

	/// <summary>The in-battle shop lists every shop-type item, wherever it stands in the sheet.</summary>
	[Fact]
	public void TheBattleShopListsTheShopItemsWhereverTheyStand()
	{
		var run = Battle("luzon5 kapre:5");
		ItemSheet shield = Item.Manager.itemSheet[2];
		Item.Manager.itemSheet.Remove(shield);
		Item.Manager.itemSheet.Insert(0, shield);
		run.Host.Click("Battle/UI/Upper/Shop");
		run.Host.Wait(0.5f);
		Assert.Equal(new[] { "item_herbPotion", "item_healingScroll" },
			Host.Find("Battle/UI/Shop/BattleShop/Roster").GetComponentsInChildren<InGameShopItemSelection>().Select(c => c.itemName));
		run.NoErrors();
	}

	/// <summary>The duwende (hybrid) brought to a quarter of its HP shows its capture button on the
	/// player's turn. The slot machine is rigged as the tutorial rigs it (NO YES NO NO YES NO NO YES
	/// YES); the reels stop a third of the roll apart, so when they stop decides three YES or not. A
	/// new creature joins the collection; one already owned gives the party its capture reward.</summary>
	[Theory]
	[InlineData("kapre:5,sirena:5", 1.7f, true, 0)]
	[InlineData("kapre:5,sirena:5", 1.5f, false, 0)]
	[InlineData("kapre:5,duwende:5", 1.7f, true, 20)]
	public void TheSlotMachineCapturesWithThreeYes(string party, float spin, bool captured, int reward)
	{
		var run = Battle("visayas2 " + party);
		MonsterBase duwende = Enemy;
		duwende.HP = Mathf.Round(duwende.BaseHP * 0.25f);
		Combat.Manager.slot_machine.isRigged = true;
		Assert.False(duwende.captureButton.activeSelf);
		Pass(run);
		Assert.True(duwende.captureButton.activeSelf);
		int[] bonus = Party.Select(m => m.ExpBonus).ToArray();
		int owned = MonsterCollection.Manager.monSheet.Count;

		run.Host.Click(Host.PathOf(duwende.captureButton.transform));
		run.Host.Wait(0.5f);
		run.Host.Click("Battle/UI/SlotMachine/Roll");
		run.Host.Wait(spin);
		run.Host.Click("Battle/UI/SlotMachine/Roll");
		run.Host.Wait(3);
		Assert.Equal(captured ? "Capture Success!" : "Capture Failed!", Text("Battle/UI/CombatText/label"));
		Assert.False(Host.Find("Battle/UI/SlotMachine").activeSelf);
		Assert.Equal(captured, duwende.isDead);
		Assert.Equal(captured && reward == 0 ? owned + 1 : owned, MonsterCollection.Manager.monSheet.Count);
		Assert.Equal(captured && reward == 0, SecurePrefs.GetString("MonstersInfo").Contains("duwende,duwende,1"));
		Assert.Equal(bonus.Select(b => b + reward), Party.Select(m => m.ExpBonus));
		Assert.Equal(3, Combat.Manager.turnCount);
		run.NoErrors();
	}

	/// <summary>Only a hybrid enemy at 30% of its HP or less shows the capture button.</summary>
	[Theory]
	[InlineData("visayas2", 0.30f, true)]
	[InlineData("visayas2", 0.31f, false)]
	[InlineData("luzon5", 0.10f, false)]
	public void TheCaptureButtonShowsForAHybridAtAThirdOfItsHP(string mission, float part, bool shown)
	{
		var run = Battle(mission + " kapre:5");
		Enemy.HP = Mathf.Round(Enemy.BaseHP * part);
		Pass(run);
		Assert.Equal(shown, Enemy.captureButton.activeSelf);
	}

	/// <summary>The reels' nine symbols: the lower the HP, the more YES (a YES is the capture chance
	/// times 1, 1.5, 2, 3 or 5 against a roll); one YES at least unless the chance is 0.</summary>
	[Theory]
	[InlineData(9, 20, 9, 9)]
	[InlineData(11, 20, 1, 8)]
	[InlineData(5, 0, 0, 0)]
	[InlineData(100, 10, 1, 9)]
	public void LowerHpGivesMoreYes(float hp, float chance, int least, int most)
	{
		new Run();
		Random.seed = 1;
		int yes = Combat.Manager.slot_machine.GenerateSlotNames(hp, 100, chance).Count(n => n == "button-YES");
		Assert.InRange(yes, least, most);
	}

	/// <summary>Once a battle, a non-evil guest hero (level 20) arrives with its stat bar, acts on a
	/// random target, and leaves on the next turn, out of the player count: the party's fall is still
	/// a defeat.</summary>
	[Fact]
	public void TheHeroCallBringsAGuestForOneAction()
	{
		var run = Battle("luzon5 kapre:5,sirena:5");
		run.Host.Click("Battle/UI/Upper/HeroCall/Call");
		run.Host.Wait(0.2f);
		MonsterBase hero = Host.Find("Battle/UI/Field/HeroPoint").GetComponentInChildren<MonsterBase>();
		Assert.True(hero.isGuest);
		Assert.Equal(20, hero.LVL);
		Assert.NotEqual(MonsterSide.evil, Monster.Manager.monSheet[Monster.Manager.MonsterInfo(hero.monstername)].monsterSide);
		Assert.NotNull(Host.Find("Battle/UI/Field/StatBar"));
		Assert.Equal(3, MonsterBase.NumberOfPlayers);
		for (int i = 0; i < 90 && Combat.Manager.currentTurn == Affiliation.player; i++) run.Host.Frames(1);
		Assert.True(Enemy.HP < Enemy.BaseHP);
		Assert.Equal(1, Combat.Manager.turnCount);
		Assert.Null(Host.Find("Battle/UI/Field/HeroPoint").GetComponentInChildren<MonsterBase>());
		Assert.False(Host.Find("Battle/UI/Field/StatBar").activeSelf);
		Assert.Equal(2, MonsterBase.NumberOfPlayers);

		run.Host.Wait(3);
		run.Host.Click("Battle/UI/Upper/HeroCall/Call");
		run.Host.Wait(0.5f);
		Assert.Null(Host.Find("Battle/UI/Field/HeroPoint").GetComponentInChildren<MonsterBase>());
		foreach (MonsterBase m in Party) m.HP = 0;
		run.Host.Wait(1.5f);
		Assert.Equal("120", Text("Battle/UI/Defeat/Cost"));
		run.NoErrors();
	}
}
