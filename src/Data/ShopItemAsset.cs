/*
 * Serializable asset holding shop items, each with a name and a description string.
 */
using UnityEngine;

/// <summary>
/// ショップのアイテム名と説明
/// </summary>
public class ShopItemAsset : ScriptableObject
{
	public ShopItemData[] Data;
}

[System.Serializable]
public class ShopItemData
{
	public string Name;
	public string Description;
}
