/*
 * Keeps the result of one play in static fields, so gameplay code can write them and later code
 * can read them without holding an instance. The enum names the optional bonuses that the five
 * bonus slots can hold.
 */
using UnityEngine;

public class GameResult
{
	//ステージ
	public static int StageId;
	public static int SubStageId;

	//プレイ時間
	public static float PlayTime;

	//今までのハイスコア
	public static int PrevBestScore;

	//スコア
	public static int Score;

	//倒した数
	public static int DestroyCount;

	//ゲット費
	public static int Coin;

	public static int PopUpMessageId;

	/// <summary>
	/// おまけボーナスindex
	/// </summary>
	public static int OptionalBonusId1 = -1;
	/// <summary>
	/// Every bonus slot starts at -1, which lies below the lowest enum value of 0, so it matches no
	/// bonus until a value is assigned.
	/// </summary>
	public static int OptionalBonusId2 = -1;
	public static int OptionalBonusId3 = -1;
	public static int OptionalBonusId4 = -1;
	public static int OptionalBonusId5 = -1;
	
	//おまけボーナス
	public enum OPTIONAL_BONUS_ID{
        OPTIONAL_BONUS_ID_NO_DAMAGE = 0,						//ノーダメ
        OPTIONAL_BONUS_ID_NO_GURD,								//戦わなかった
		OPTIONAL_BONUS_ID_CHAIN_OVER_100,						//連撃100
		OPTIONAL_BONUS_ID_CLEAR_IN_60_SEC,						//1分以内チュートリアルクリア
        OPTIONAL_BONUS_ID_CLEAR_OVER_10_MIN,					//一周10分以上
		OPTIONAL_BONUS_ID_FIRST_CONTACT,						//1周目DIO死亡
		OPTIONAL_BONUS_ID_FINISH_SPECIAL_SLASH,					//フィニッシュスペシャル1
        OPTIONAL_BONUS_ID_DESTROY_BOSS_WITH_SPECIAL_FLASH,		//ディオをセルフたまやー
		OPTIONAL_BONUS_ID_NO_GURD_BOSS_STAGE,					//ボスステージガードしない
        /// <summary>
        /// Follows the nine bonuses without an explicit value, so it equals 9.
        /// </summary>
        OPTIONAL_BONUS_ID_NO_BONUS
	};
}
