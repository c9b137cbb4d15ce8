/*
 * Serializable asset holding an array of entries, each a single message string.
 */
using UnityEngine;

/// <summary>
/// ショップのメッセージ（SHOP_MESSAGEの順）
/// </summary>
public class ShopMessageAsset : ScriptableObject
{
	public ShopMessageData[] Data;
}

[System.Serializable]
public class ShopMessageData
{
	public string Message;
}
