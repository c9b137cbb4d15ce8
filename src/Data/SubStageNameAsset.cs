/*
 * Serializable asset holding an array of entries with one name each.
 */
using UnityEngine;

/// <summary>
/// サブステージ名
/// </summary>
public class SubStageNameAsset : ScriptableObject
{
	public SubStageNameData[] Data;
}

[System.Serializable]
public class SubStageNameData
{
	public string Name;
}
