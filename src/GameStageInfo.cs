/*
 * Value type that stores the level's X and Z sizes; StageNo is not stored but looked up from the
 * tagged SceneManager on every read.
 */
using UnityEngine;

/// <summary>
/// プレイ中のステージの情報（ゲーム管理が持つ）
/// </summary>
public struct GameStageInfo
{
	// ステージ番号（シーン管理が持つプレイ中のステージ、裏ストは0）
	public int StageNo {
		get { return GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>().getStageId(); }
	}
	// ステージの広さ（X）
	public int LevelSizeX;
	// ステージの広さ（Z）
	public int LevelSizeZ;
}
