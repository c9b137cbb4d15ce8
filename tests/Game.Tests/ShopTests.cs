/*
 * Tests that drive the shop through a save seeded with a coin count, tapping buttons and reading
 * labels. openShop wipes the save, writes the coins and saves them, then opens the shop from the
 * title as player 1. Purchases are checked against the stored data as well as the screen, so a buy
 * that only changed memory would fail.
 */
using UnityEngine;
using Xunit;
using Key = SaveDataManager.SAVE_KEY;

public class ShopTests : Play
{
	/// <summary>
	/// Formats the save first so no earlier test's weapons or coins leak in, and saves the coins
	/// before the title starts so the shop opens with that count.
	/// </summary>
	private SaveDataManager openShop(int coins)
	{
		SaveDataManager.formatData();
		SaveDataManager save = SaveDataManager.getInstance();
		save.setData(Key.COIN_1, coins);
		save.Save();
		SceneManager mgr = startAtTitle();
		mgr.setPlayer(SceneManager.PLAYER.PLAYER1);
		mgr.changeScene(SceneManager.SCENE.SHOP);
		Engine.Wait(2.0f);
		// The two-second wait lets the transition end; only the shop scene may then be loaded.
		Assert.Equal(new[] { "Shop" }, Engine.LoadedScenes);
		return save;
	}

	[Fact]
	public void WeaponBoughtAndEquipped()
	{
		SaveDataManager save = openShop(5000);
		Assert.Equal("Weapon A1", label("LabelWeaponName"));
		tap("Next");
		Assert.Equal("Weapon A2", label("LabelWeaponName"));
		// The second weapon's power is 11.5, shown ten times over.
		Assert.Equal("115", label("LabelPower"));
		// The expected coin drop comes from the Cost at index 1 of players(1) rather than from a
		// fixed number.
		int cost = BattleViews.players(1)[1].GetComponent<PlayerController>().Cost;
		tap("Buy");
		tap("Equip");
		// A new instance loaded with LoadForce reads back the stored save, so these checks prove
		// the purchase was written out and not only held by the singleton.
		SaveDataManager fresh = new SaveDataManager();
		fresh.LoadForce();
		Assert.Equal(1, fresh.getDataAsInt(Key.HAVE_WEAPON_1_02));
		Assert.Equal(2, fresh.getDataAsInt(Key.USE_WEAPON_PLAYER_1));
		Assert.Equal(5000 - cost, fresh.getDataAsInt(Key.COIN_1));
	}

	[Fact]
	public void TooFewCoinsIsRefusedWithItsMessage()
	{
		openShop(0);
		tap("Next");
		tap("Buy");
		Assert.Equal("Not enough coins.", label("LabelPopUp"));
		tap("ClosePopUp");
		Engine.Wait(0.5f);
		// Closing waits half a second before the popup is checked as hidden, and the refused buy
		// leaves the weapon flag at 0.
		Assert.False(find<ShopManager>().GUIPopUp.activeSelf);
		Assert.Equal(0, SaveDataManager.getInstance().getDataAsInt(Key.HAVE_WEAPON_1_02));
	}

	[Fact]
	public void MeshiStopsAtThree()
	{
		openShop(5000);
		tap("Items");
		Assert.Equal("3", label("LabelMeshi"));
		tap("Buy");
		Assert.Equal("You can't buy any more.", label("LabelPopUp"));
		// The refused purchase leaves all 5000 coins in place.
		Assert.Equal(5000, SaveDataManager.getInstance().getDataAsInt(Key.COIN_1));
	}
}
