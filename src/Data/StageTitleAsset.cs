/*
 * Serializable asset holding an array of entries with one title each.
 */
using UnityEngine;

/// <summary>
/// ステージの見出し（0がEXステージ）
/// </summary>
public class StageTitleAsset : ScriptableObject
{
	public StageTitleData[] Data;
}

[System.Serializable]
public class StageTitleData
{
	public string Title;
}
