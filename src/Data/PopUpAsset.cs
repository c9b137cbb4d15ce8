/*
 * Serializable asset holding an array of single-message pop-up texts.
 */
using UnityEngine;

/// <summary>
/// ステージセレクトのポップアップ文言
/// </summary>
public class PopUpAsset : ScriptableObject
{
	public PopUpData[] Data;
}

[System.Serializable]
public class PopUpData
{
	public string Message;
}
