/*
 * Serializable asset holding an array of Jisei entries, each made of three separate message
 * strings.
 */
using UnityEngine;

/// <summary>
/// 辞世の句（3行）
/// </summary>
public class JiseiAsset : ScriptableObject
{
	public JiseiData[] Data;
}

[System.Serializable]
public class JiseiData
{
	public string Message1;
	public string Message2;
	public string Message3;
}
