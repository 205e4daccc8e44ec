using System.Linq;
using UnityEngine;
using Xunit;

// Look and use, picking up, the inventory, loot, the shop and books.
public class GoodsTests : Game
{
	static Item Shop(string name) => Shopping.ShopItems.Cast<Item>().FirstOrDefault(i => i.name == name);

	[Fact]
	public void LookingAtAUsableObjectShowsItsTextAndTheCrosshairFollowsTheAim()
	{
		NewGame();
		GUITexture aim = GameObject.FindWithTag("Aim").guiTexture;
		Assert.Equal("Dot", aim.texture.name);
		Play("face Knife");
		Assert.True(Host.Shows("Knife (E)"));
		Play("face Cave floor");
		Assert.Null(GameObject.Find("infoName"));
		Play("face " + GameObject.FindWithTag("Enemy").name);
		Assert.Equal(Color.red, aim.color);
		Play("face Trader");
		Assert.Equal(Color.green, aim.color);
		Assert.True(Host.Shows("Trade (E)"));
		Play("face Knife");
		Assert.Equal(Color.white, aim.color);
		Play("tap E");
		Assert.Equal("Melee", Inv("Knife").type);
		Assert.Null(GameObject.Find("Knife"));
		Play("tap I\nclick Knife\ntap I\nframes 5");
		Assert.Equal("Aim", aim.texture.name);
		// The aim grows from the dot's width to 48 and stays; with empty hands it is the dot again.
		Play("wait 2");
		Assert.Equal(48, aim.pixelInset.width, 0);
		Play("tap I\nclick Knife\ntap I\nframes 5");
		Assert.Equal(("Dot", 1024 / 75), (aim.texture.name, (int)aim.pixelInset.width));
	}

	// With building material in hand, E on a book takes it rather than reading it.
	[Fact]
	public void PickingUpStacksByNameGoldGoesToThePurseAndBoardsJoinTheHeldStack()
	{
		NewGame();
		Play(Pick("Tonic", "Spare tonic", "Gold coins", "Boards") + "tap I\nclick Boards\ntap I\n" + Pick("Spare boards"));
		Assert.Single(Inventory.InvItems.Cast<Item>());
		Assert.Equal(4, Inv("Tonic").stacks);
		Assert.Equal(50, Inventory.money);
		Assert.Equal(8, Inventory.buildingMaterial.stacks);
		Assert.Null(GameObject.Find("Spare boards"));
		Play("frames 5\nface Old diary\ntap E\nframes 2");
		Assert.NotNull(Inv("Old diary"));
		Assert.False(Player.GetComponent<PlayerBooks>().enabled);
	}

	[Fact]
	public void TheInventoryPausesEquipsDrinksPlantsDropsAndTakesOff()
	{
		ToMain();
		Play(Pick("Acorn", "Iron helmet", "Tonic", "Hunting rifle") + "tap I");
		Assert.True(Inventory.InventoryOn);
		Assert.Equal(0, Time.timeScale);
		PlayerHealth.Health = PlayerHealth.maxHealth - 40;
		TerrainData trees = Terrain.activeTerrain.terrainData;
		int planted = trees.treeInstances.Length;
		Play("click Hunting rifle\nclick Iron helmet\nclick Tonic\nclick Acorn\nrclick Tonic");
		Assert.Equal(PlayerHealth.maxHealth - 15, PlayerHealth.Health);
		Assert.Equal(planted + 1, trees.treeInstances.Length);
		Assert.Equal(1, Inv("Acorn").stacks);
		Assert.Null(Inv("Tonic"));
		Assert.NotNull(GameObject.Find("Tonic(Clone)").rigidbody);
		Assert.Equal("Iron helmet", Inventory.helmet.name);
		Assert.True(Host.Shows("Armor: 20/100"));
		Assert.True(Host.Shows("Health: " + PlayerHealth.Health + "/" + PlayerHealth.maxHealth));
		Play("click Iron helmet");
		Assert.Null(Inventory.helmet);
		Assert.NotNull(Inv("Iron helmet"));
		Play("tap I\nframes 40");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(WeaponTyper.Weapon1, GameObject.FindWithTag("MainCam").GetComponent<PlayerWeapons>().WeaponType);
		Assert.Equal("Hunting rifle", GameObject.FindWithTag("Gun").GetComponent<OneWeapon>().gunName);
		Play("tap J");
		Assert.True(Player.GetComponent<Quests>().enabled);
	}

	[Fact]
	public void ChestAndFallenEnemyLootGoesIntoTheInventory()
	{
		NewGame();
		Play("face Goods chest\ntap E");
		Assert.True(Looting.displayLoot);
		Assert.True(Host.Shows("Gold coins"));
		Play("click Old diary");
		Assert.NotNull(Inv("Old diary"));
		Play("click Loot all\nframes 2");
		Assert.Equal(3, Inv("Tonic").stacks);
		Assert.Equal(25, Inventory.money);
		Assert.False(Inventory.InventoryOn);
		Assert.Equal(0, GameObject.Find("Goods chest").GetComponent<ObjectOpen>().Items.length);
		Play("face Fallen bandit\ntap E\nclick Loot all\nframes 2");
		Assert.Equal(4, Inv("Tonic").stacks);
		Assert.Equal(26, Inventory.money);
		Assert.Null(Inv("Cellar key"));
	}

	[Fact]
	public void TheTraderSellsForGoldAndBuysBackAtTheValue()
	{
		NewGame();
		// A trader who talks opens the shop through the chat's shop question.
		Play(Pick("Gold coins") + "face Idler\ntap E\nclick What do you sell?\nclick Tonic");
		Assert.True(Shopping.displayShop);
		Assert.True(Host.Shows("Price: 5"));
		Assert.True(Host.Shows("Potion effect: 25"));
		Play("type 2\nclick Buy!\nframes 2");
		Assert.Equal(40, Inventory.money);
		Assert.Equal(2, Inv("Tonic").stacks);
		Assert.Equal(2, Shop("Tonic").stacks);
		Play("click Tonic\nclick Sell!\nframes 2");
		Assert.Equal(45, Inventory.money);
		Assert.Equal(1, Inv("Tonic").stacks);
		Assert.Equal(3, Shop("Tonic").stacks);
	}

	[Fact]
	public void ABookOpensFromTheWorldAndFromTheInventory()
	{
		NewGame();
		PlayerBooks book = Player.GetComponent<PlayerBooks>();
		Play("face Old diary\ntap E\nframes 2");
		Assert.True(book.enabled);
		Assert.True(Host.Shows("Day one: the boat is gone."));
		Assert.Equal(0, Time.timeScale);
		Play("tap E\nframes 2");
		Assert.False(book.enabled);
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(GameObject.Find("Old diary"));
		Play("face Goods chest\ntap E\nclick Old diary\nclick Close\nframes 2\ntap I\nclick Old diary\nframes 2");
		Assert.True(book.enabled);
		Assert.Equal("Old diary", book.bookName);
		Assert.False(Inventory.InventoryOn);
		Play("click Close\nframes 2");
		Assert.False(book.enabled);
		Assert.True(Inventory.InventoryOn);
	}

	// Shopping's and Inventory's stack and gold rules: no buying past the purse, none of nothing, at most the stock,
	// a sold-out entry leaves the shop; keys are not for sale; a sale is at most the stack and comes back as stock.
	[Fact]
	public void TheShopKeepsToItsStockAndThePurseAndTakesNoKeys()
	{
		NewGame();
		Play(Pick("Gold coins", "Cellar key") + "face Trader\ntap E\nclick Iron helmet\nclick Buy!");
		Assert.Equal(50, Inventory.money);
		Assert.NotNull(Shop("Iron helmet"));
		Assert.Null(Inv("Iron helmet"));
		Play("click Tonic\ntype 0\nclick Buy!\nframes 2");
		Assert.Equal(50, Inventory.money);
		Assert.Equal(4, Shop("Tonic").stacks);
		Play("type 9\nclick Buy!\nframes 2");
		Assert.Equal(30, Inventory.money);
		Assert.Equal(4, Inv("Tonic").stacks);
		Assert.Null(Shop("Tonic"));
		Play("click Cellar key");
		Assert.True(Host.Shows("Type: Key"));
		Assert.False(Host.Shows("Sell!"));
		Play("click Tonic\ntype 9\nclick Sell!\nframes 2");
		Assert.Equal(50, Inventory.money);
		Assert.Null(Inv("Tonic"));
		Assert.Equal(4, Shop("Tonic").stacks);
	}

	// A right click drops one of a stack (the rest stays), the last one, a single item or a weapon, which lies as an
	// item to pick up; a potion heals no further than the maximum and the last one is used up.
	[Fact]
	public void TheInventoryDropsAndDrinksOneAtATime()
	{
		NewGame();
		Play(Pick("Tonic", "Cellar key", "Knife") + "tap I\nrclick Tonic");
		Assert.Equal(1, Inv("Tonic").stacks);
		Assert.Equal(1, GameObject.Find("Tonic(Clone)").GetComponent<OneObject>().fakeItem.stacks);
		Play("rclick Cellar key\nrclick Knife");
		Assert.Null(Inv("Cellar key"));
		Assert.Null(Inv("Knife"));
		GameObject knife = GameObject.Find("Knife(Clone)");
		Assert.Equal("Item", knife.tag);
		Assert.True(knife.collider.enabled);
		PlayerHealth.Health = PlayerHealth.maxHealth - 10;
		Play("click Tonic");
		Assert.Equal(PlayerHealth.maxHealth, PlayerHealth.Health);
		Assert.Empty(Inventory.InvItems);
	}
}
