/*
 * Builds the shop scene on a ShopManager root. It fills weapon, item and message assets, makes
 * three item models that carry type and cost, and builds weapon and item info panels. Prev/Next
 * arrows, tab, buy and back controls all message the manager. A popup with a fade and a GUI camera
 * complete the screen. Everything is parented under the root except the assets, which live only in
 * manager fields.
 */
using UnityEngine;

/// <summary>
/// ショップ画面: 武器（戦闘のキャラクタープレハブ）とアイテムの購入・装備
/// </summary>
public static class ShopView
{
	public static void shop()
	{
		ShopManager mgr = View.root<ShopManager>("Shop");
		Transform ui = mgr.transform;
		GameObject target = mgr.gameObject;
		// The AudioSource is added before BoughtSound is set. The clip is only stored, so playback
		// is left to ShopManager.
		mgr.gameObject.AddComponent<AudioSource>();
		mgr.BoughtSound = View.clip("BoughtSound");
		// The character prefabs come from BattleViews, so the shop shows the same objects the
		// battle uses.
		mgr.WeaponPlayer01 = BattleViews.players(1);
		mgr.WeaponPlayer02 = BattleViews.players(2);
		mgr.WeaponPlayer03 = BattleViews.players(3);
		// Each call makes five rows, e.g. "A" gives "Weapon A1" through "Weapon A5".
		mgr.ShopWeapon01 = weapons("A");
		mgr.ShopWeapon02 = weapons("B");
		mgr.ShopWeapon03 = weapons("C");
		string[] items = {
			"Meshi", "Refills HP in battle. Up to 3.",
			"Sake", "Refills MP in battle. Up to 3.",
			"Magnet", "Coins fly to you.",
		};
		// items holds name/description pairs, so 6 entries give 3 rows. Row i reads items[2i] and
		// items[2i+1]; for example, i = 2 gives "Magnet".
		mgr.ShopItem = View.asset<ShopItemAsset, ShopItemData>(items.Length / 2, (d, i) => {
			d.Name = items[i * 2];
			d.Description = items[i * 2 + 1];
		});
		string[] messages = { "Not enough coins.", "You already have it.", "You can't buy any more.", "That can't be done." };
		// Messages keep this order, so the manager picks one by index 0 to 3.
		mgr.ShopMessage = View.asset<ShopMessageAsset, ShopMessageData>(messages.Length, (d, i) => d.Message = messages[i]);
		// Costs are 100, 200 and 1000 for HP, MP and COIN items.
		mgr.ShopItemMeshi = item("ShopItemMeshi", ui, Item.ITEM_TYPE.HP, 100);
		mgr.ShopItemSake = item("ShopItemSake", ui, Item.ITEM_TYPE.MP, 200);
		mgr.ShopItemMagnet = item("ShopItemMagnet", ui, Item.ITEM_TYPE.COIN, 1000);
		// Made empty; nothing is added under it here.
		mgr.ShopWeaponObj = View.obj("ShopWeaponObj", ui);

		mgr.ShopWeaponGUI = View.obj("ShopWeaponGUI", ui);
		Transform w = mgr.ShopWeaponGUI.transform;
		mgr.LabelShopWeaponName = View.label(w, "LabelWeaponName");
		mgr.LabelShopWeaponDescription = View.label(w, "LabelWeaponDescription");
		// Each Prev field is bound to an "…Equipped" label and each Next field to the plain one.
		mgr.LabelShopWeaponHPPrev = View.label(w, "LabelHPEquipped");
		mgr.LabelShopWeaponHPNext = View.label(w, "LabelHP");
		mgr.LabelShopWeaponMPPrev = View.label(w, "LabelMPEquipped");
		mgr.LabelShopWeaponMPNext = View.label(w, "LabelMP");
		mgr.LabelShopWeaponPowerPrev = View.label(w, "LabelPowerEquipped");
		mgr.LabelShopWeaponPowerNext = View.label(w, "LabelPower");
		View.button(w, "Equip", target, "equipWeapon");

		mgr.ShopItemGUI = View.obj("ShopItemGUI", ui);
		mgr.LabelShopItemName = View.label(mgr.ShopItemGUI.transform, "LabelItemName");
		mgr.LabelShopItemDescription = View.label(mgr.ShopItemGUI.transform, "LabelItemDescription");

		mgr.TextureBuyItem = View.texture(ui, "TextureBuy");
		mgr.TextureHaveItem = View.texture(ui, "TextureHave");
		mgr.TextureEquipItem = View.texture(ui, "TextureEquip");
		mgr.TextureEquipedItem = View.texture(ui, "TextureEquipped");
		mgr.ItemCostObj = View.obj("Cost", ui);
		mgr.LabelCost = View.label(mgr.ItemCostObj.transform, "LabelCost");
		// The arrows are textures made tappable, not View.button, so they get a GUI collider but
		// no click sound.
		mgr.ButtonPrev = View.texture(ui, "Prev");
		View.tappable(mgr.ButtonPrev.gameObject, target, "prev");
		mgr.ButtonNext = View.texture(ui, "Next");
		View.tappable(mgr.ButtonNext.gameObject, target, "next");
		mgr.LabelMeshi = View.label(ui, "LabelMeshi");
		mgr.LabelSake = View.label(ui, "LabelSake");
		View.button(ui, "Weapons", target, "changeTabWeapon");
		// The method name is "changeTagItem", spelled as the manager must declare it.
		View.button(ui, "Items", target, "changeTagItem");
		View.button(ui, "Buy", target, "buy");
		View.button(ui, "Back", target, "back");

		mgr.GUIPopUp = View.obj("PopUp", ui);
		mgr.LabelPopUpMessage = View.label(mgr.GUIPopUp.transform, "LabelPopUp");
		// The popup tween runs 0→1 over 0.2 s but starts disabled. When it finishes it calls
		// turnOffPopUpDone, while the close button calls turnOffPopUp.
		View.fade(mgr.GUIPopUp, 0.2f, 0.0f, 1.0f, target, "turnOffPopUpDone");
		View.button(mgr.GUIPopUp.transform, "ClosePopUp", target, "turnOffPopUp");

		// A child camera placed 10 units behind the root is stored in CameraMainGUI.
		mgr.CameraMainGUI = View.guiCamera(ui, "CameraMainGUI", new Vector3(0, 0, -10));
	}

	/// <summary>
	/// 武器の名前と説明（キャラクターの5つの武器）
	/// </summary>
	private static ShopWeaponAsset weapons(string player)
	{
		return View.asset<ShopWeaponAsset, ShopWeaponData>(5, (d, i) => {
			d.Name = "Weapon " + player + (i + 1);
			d.Description = "Weapon " + (i + 1) + " of fighter " + player + ".";
		});
	}

	/// <summary>
	/// アイテムの模型（費用を持つItem付き）
	/// </summary>
	private static GameObject item(string name, Transform parent, Item.ITEM_TYPE type, int cost)
	{
		GameObject model = View.obj(name, parent);
		// The Item component sits on a child named "Model", not on the returned object, whose only
		// child is that model.
		Item item = View.obj("Model", model.transform).AddComponent<Item>();
		item.ItemType = type;
		item.Cost = cost;
		return model;
	}
}
