/*
 * Serializable asset holding an array of gallery entries, each a name and message.
 */
using UnityEngine;

/// <summary>
/// ギャラリーのキャラクター名と説明
/// </summary>
public class GalleryAsset : ScriptableObject
{
	public GalleryData[] Data;
}

[System.Serializable]
public class GalleryData
{
	public string Name;
	public string Message;
}
