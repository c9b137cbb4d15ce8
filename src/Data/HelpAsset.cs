/*
 * Serializable asset holding help pages, each a single message string.
 */
using UnityEngine;

/// <summary>
/// ヘルプの各ページの文言
/// </summary>
public class HelpAsset : ScriptableObject
{
	public HelpData[] Data;
}

[System.Serializable]
public class HelpData
{
	public string Message;
}
