/*
 * Serializable asset holding shop weapons, each pairing a name with a description.
 */
using UnityEngine;

/// <summary>
/// ショップの武器名と説明
/// </summary>
public class ShopWeaponAsset : ScriptableObject
{
	public ShopWeaponData[] Data;
}

[System.Serializable]
public class ShopWeaponData
{
	public string Name;
	public string Description;
}
