/*
 * Serializable asset holding an array of entries that each carry only one name string.
 */
using UnityEngine;

/// <summary>
/// おまけボーナス名（GameResult.OPTIONAL_BONUS_IDの順）
/// </summary>
public class OptionalBonusNameAsset : ScriptableObject
{
	public OptionalBonusNameData[] Data;
}

[System.Serializable]
public class OptionalBonusNameData
{
	public string Name;
}
