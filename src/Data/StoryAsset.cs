/*
 * Serializable asset whose array entries each combine two strings with two Texture references.
 */
using UnityEngine;

/// <summary>
/// ストーリーの各ページ：話者、文言、左右のキャラクター画像
/// </summary>
public class StoryAsset : ScriptableObject
{
	public StoryData[] Data;
}

[System.Serializable]
public class StoryData
{
	public string SpeakerName;
	public string Message;
	public Texture CharacterLeft;
	public Texture CharacterRight;
}
