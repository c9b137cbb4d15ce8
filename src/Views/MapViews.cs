/*
 * Registers the prefabs the map manager loads by resource path, and creates the map manager
 * together with its event manager. Every placed piece gets a SphereCollider and a layer; the
 * registered item prefab is a coin worth 10.
 */
using UnityEngine;

/// <summary>
/// ステージのマップ: マップ管理と、マップファイルのセルに置くプレハブ
/// </summary>
public static class MapViews
{
	/// <summary>
	/// マップ管理が読み込むプレハブを登録（マップの親、ブロック、アイテム、プレイヤー、敵、カメラ）
	/// </summary>
	public static void registerPrefabs()
	{
		Resources.Register("Prefab/MapParent", Engine.Prefab(() => View.obj("MapParent")));
		// BreakBlock has no tag and uses the "Stage" layer.
		Resources.Register("Prefab/BreakBlock", Engine.Prefab(() => piece("BreakBlock", null, "Stage")));
		Resources.Register("Prefab/Mob/Mob", Engine.Prefab(() => piece("Mob")));
		Resources.Register("Prefab/Mob/Enemy", Engine.Prefab(() => piece("Enemy")));
		Resources.Register("Prefab/Item", Engine.Prefab(() => {
			GameObject go = piece("Item", "Item", "Item");
			go.AddComponent<Rigidbody>();
			Item item = go.AddComponent<Item>();
			item.ItemType = Item.ITEM_TYPE.COIN;
			item.EffectPoint = 10;
			item.SoundItem = View.clip("SoundItem");
			return go;
		}));
		Resources.Register("Prefab/GameCamera", Engine.Prefab(() => {
			GameObject go = View.obj("GameCamera");
			go.AddComponent<Camera>();
			return go;
		}));
	}

	/// <summary>
	/// マップに置く物（コライダー付き）
	/// </summary>
	private static GameObject piece(string name, string tag = null, string layer = "Default")
	{
		GameObject go = View.obj(name, null, tag);
		// The layer name has to exist, since NameToLayer's result is assigned directly.
		go.layer = LayerMask.NameToLayer(layer);
		go.AddComponent<SphereCollider>();
		return go;
	}

	/// <summary>
	/// マップ管理（と、それがタグで探すイベント管理）を親の下に作る。
	/// シーンの読み込み中に呼ぶと、Awakeでプレイ中のステージ番号のマップを組み立てる
	/// </summary>
	public static BaseMapManager addTo(Transform parent)
	{
		// Created first and tagged, so it already exists when the map manager searches for it by
		// tag; a null parent makes both objects scene roots.
		View.obj("EventManager", parent, "EventManager").AddComponent<EventManager>();
		BaseMapManager mgr = View.obj("BaseMapManager", parent).AddComponent<BaseMapManager>();
		// An 8 by 8 level built from one-unit blocks.
		mgr.LevelSizeX = 8;
		mgr.LevelSizeZ = 8;
		mgr.BlockSize = Vector3.one;
		return mgr;
	}
}
