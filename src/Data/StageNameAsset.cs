/*
 * Serializable asset holding an array of entries with one name each.
 */
using UnityEngine;

/// <summary>
/// ステージ名（0がEXステージ）
/// </summary>
public class StageNameAsset : ScriptableObject
{
	public StageNameData[] Data;
}

[System.Serializable]
public class StageNameData
{
	public string Name;
}
