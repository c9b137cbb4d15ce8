/*
 * Keeps a game's save data as one table of string values under fixed names, and moves that table
 * to and from a single file. getInstance makes a shared instance on first use and loads the file
 * into it; callers then read and write values with getData, getDataAsInt and setData, and persist
 * them with Save. Save turns the table into "NAME:value;" text in key-list order, encrypts it with
 * AES (Rijndael) using a built-in key and IV, and writes the ciphertext as a hex string; LoadForce
 * runs the same steps backwards and merges the pairs into the table. The getKey methods map
 * player, stage and sub-stage numbers onto SAVE_KEY members, and the later helpers add up scores,
 * grades and owned weapons from stored values. formatData writes the starting value of every
 * listed key and saves, which resets the file.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
/// <summary>
/// Every value is held and saved as a string, including counts and flags; numbers go in through the
/// int overload of setData and come back out through getDataAsInt.
/// </summary>
public class SaveDataManager
{
	/// <summary>
	/// Only the iOS branch of getDataPath uses this name; the editor and Android branches use
	/// SaveFileNameTest, and each branch appends ".txt".
	/// </summary>
	public const string SaveFileName = "save";			//セーブ先のファイル名
	public const string SaveFileNameTest = "save_test";	//セーブ先のファイル名(テスト用）
	
	/// <summary>
	/// Its UTF-8 bytes become the AES key in both Save and LoadForce, so its byte count must be a
	/// size Rijndael accepts (16, 24 or 32), and it must not change between saving and loading, or
	/// earlier files will no longer decrypt.
	/// </summary>
	private const string key = "YOUR_32_BYTE_ENCRYPTION_KEY_HERE";	//暗号化に利用するKeyの初期値
	/// <summary>
	/// Its UTF-8 bytes are the IV; Rijndael with its default 128-bit block needs exactly 16 bytes
	/// here, and the same value must be used for saving and loading.
	/// </summary>
	private const string vec = "YOUR_16_BYTE_IV_";					//暗号化に利用するVectorの初期値
	/// <summary>
	/// SPLITTER1 separates a name from its value and SPLITTER2 ends each pair, so no stored value
	/// may contain either character: setLoadedDataToHash would cut a value at ':' and treat the
	/// text after a ';' as a new pair.
	/// </summary>
	private const char SPLITTER1 = ':';
	private const char SPLITTER2 = ';';
	
	#region survive_sources
	/// <summary>
	/// Returns the shared instance, creating it on the first call and loading the save file into it
	/// at once. If no file exists, Load returns false and the instance keeps an empty table, where
	/// getData gives "0" for every key.
	/// </summary>
	public static SaveDataManager getInstance() {
		if( instance == null ){
			instance = new SaveDataManager();
			// Load runs only for an instance made here; after createInstance the null check is
			// false, so this line is skipped.
			instance.Load();
		}
		return instance;
	}
	/// <summary>
	/// Set by getInstance or createInstance and reached by formatData through getInstance.
	/// </summary>
	private static SaveDataManager instance = null;
	/// <summary>
	/// Replaces the shared instance with a new, empty one without reading the file. getInstance
	/// then returns this empty instance until Load, LoadForce or formatData fills it, and values
	/// held by the old instance are no longer reachable through it.
	/// </summary>
	public static void createInstance() {
		instance = new SaveDataManager();
	}
	/// <summary>
	/// Starts with an empty table; Load treats an empty table as not yet loaded and goes to the
	/// file.
	/// </summary>
	public SaveDataManager() {
		save_data = new Hashtable();
	}
	#endregion
	
	#region GAME_DATAHANDLE
	/// <summary>
	/// Maps each name from SAVE_KEY_STRING to its value as a string. A key that was never set is
	/// absent, and getData and getDataAsInt turn that into "0" and 0.
	/// </summary>
	private Hashtable save_data = null;		//セーブデータをハッシュで持つ
	/// <summary>
	/// True for the length of a Save call. Save and LoadForce spin until it is false, and
	/// IsWritting lets callers check it; LoadForce does not set it itself.
	/// </summary>
	private bool is_writting = false;
	
	/// <summary>
	/// Names every value the file can hold. Each member's position must match the string at the
	/// same index in SAVE_KEY_STRING, and that string must equal the member's name, because setData
	/// finds the name by (int)key while getData and getDataAsInt use key.ToString(); adding or
	/// moving a member means doing the same in the array.
	/// </summary>
	public enum SAVE_KEY
	{
		PLAY_TIME_AMOUNT,

		COIN_1,
		MESHI_1,
		SAKE_1,
		COIN_2,
		MESHI_2,
		SAKE_2,
		COIN_3,
		MESHI_3,
		SAKE_3,
		MAX_MESHI_1,
		MAX_SAKE_1,
		MAX_MESHI_2,
		MAX_SAKE_2,
		MAX_MESHI_3,
		MAX_SAKE_3,
		DONT_DISPLAY_REVIEW,
		DISPLAY_TUTORIAL,
		USE_SOUND,
		USE_VIBRATION,
		GRAPHIC_QUALITY,
		LANGUAGE,
		/// <summary>
		/// Stage-clear flags: for each of three players, stages 1 to 5 with sub-stages 1 to 4 plus
		/// stage 6 with sub-stage 1, which makes 21 keys per player and 63 in all;
		/// getKeyIsClearStage maps numbers onto them.
		/// </summary>
		IS_CLEAR_STAGE_1_1_1,
		IS_CLEAR_STAGE_1_1_2,
		IS_CLEAR_STAGE_1_1_3,
		IS_CLEAR_STAGE_1_1_4,
		IS_CLEAR_STAGE_1_2_1,
		IS_CLEAR_STAGE_1_2_2,
		IS_CLEAR_STAGE_1_2_3,
		IS_CLEAR_STAGE_1_2_4,
		IS_CLEAR_STAGE_1_3_1,
		IS_CLEAR_STAGE_1_3_2,
		IS_CLEAR_STAGE_1_3_3,
		IS_CLEAR_STAGE_1_3_4,
		IS_CLEAR_STAGE_1_4_1,
		IS_CLEAR_STAGE_1_4_2,
		IS_CLEAR_STAGE_1_4_3,
		IS_CLEAR_STAGE_1_4_4,
		IS_CLEAR_STAGE_1_5_1,
		IS_CLEAR_STAGE_1_5_2,
		IS_CLEAR_STAGE_1_5_3,
		IS_CLEAR_STAGE_1_5_4,
		IS_CLEAR_STAGE_1_6_1,
		IS_CLEAR_STAGE_2_1_1,
		IS_CLEAR_STAGE_2_1_2,
		IS_CLEAR_STAGE_2_1_3,
		IS_CLEAR_STAGE_2_1_4,
		IS_CLEAR_STAGE_2_2_1,
		IS_CLEAR_STAGE_2_2_2,
		IS_CLEAR_STAGE_2_2_3,
		IS_CLEAR_STAGE_2_2_4,
		IS_CLEAR_STAGE_2_3_1,
		IS_CLEAR_STAGE_2_3_2,
		IS_CLEAR_STAGE_2_3_3,
		IS_CLEAR_STAGE_2_3_4,
		IS_CLEAR_STAGE_2_4_1,
		IS_CLEAR_STAGE_2_4_2,
		IS_CLEAR_STAGE_2_4_3,
		IS_CLEAR_STAGE_2_4_4,
		IS_CLEAR_STAGE_2_5_1,
		IS_CLEAR_STAGE_2_5_2,
		IS_CLEAR_STAGE_2_5_3,
		IS_CLEAR_STAGE_2_5_4,
		IS_CLEAR_STAGE_2_6_1,
		IS_CLEAR_STAGE_3_1_1,
		IS_CLEAR_STAGE_3_1_2,
		IS_CLEAR_STAGE_3_1_3,
		IS_CLEAR_STAGE_3_1_4,
		IS_CLEAR_STAGE_3_2_1,
		IS_CLEAR_STAGE_3_2_2,
		IS_CLEAR_STAGE_3_2_3,
		IS_CLEAR_STAGE_3_2_4,
		IS_CLEAR_STAGE_3_3_1,
		IS_CLEAR_STAGE_3_3_2,
		IS_CLEAR_STAGE_3_3_3,
		IS_CLEAR_STAGE_3_3_4,
		IS_CLEAR_STAGE_3_4_1,
		IS_CLEAR_STAGE_3_4_2,
		IS_CLEAR_STAGE_3_4_3,
		IS_CLEAR_STAGE_3_4_4,
		IS_CLEAR_STAGE_3_5_1,
		IS_CLEAR_STAGE_3_5_2,
		IS_CLEAR_STAGE_3_5_3,
		IS_CLEAR_STAGE_3_5_4,
		IS_CLEAR_STAGE_3_6_1,
		
		/// <summary>
		/// Best scores use the same 21 stages per player plus one EX entry each, so 22 per player,
		/// and BEST_SCORE_AMOUNT follows the last player's block. culcScoreAmount adds only the 21
		/// non-EX scores of a player.
		/// </summary>
		BEST_SCORE_STAGE_1_1_1,
		BEST_SCORE_STAGE_1_1_2,
		BEST_SCORE_STAGE_1_1_3,
		BEST_SCORE_STAGE_1_1_4,
		BEST_SCORE_STAGE_1_2_1,
		BEST_SCORE_STAGE_1_2_2,
		BEST_SCORE_STAGE_1_2_3,
		BEST_SCORE_STAGE_1_2_4,
		BEST_SCORE_STAGE_1_3_1,
		BEST_SCORE_STAGE_1_3_2,
		BEST_SCORE_STAGE_1_3_3,
		BEST_SCORE_STAGE_1_3_4,
		BEST_SCORE_STAGE_1_4_1,
		BEST_SCORE_STAGE_1_4_2,
		BEST_SCORE_STAGE_1_4_3,
		BEST_SCORE_STAGE_1_4_4,
		BEST_SCORE_STAGE_1_5_1,
		BEST_SCORE_STAGE_1_5_2,
		BEST_SCORE_STAGE_1_5_3,
		BEST_SCORE_STAGE_1_5_4,
		BEST_SCORE_STAGE_1_6_1,
		BEST_SCORE_STAGE_1_EX,
		BEST_SCORE_STAGE_2_1_1,
		BEST_SCORE_STAGE_2_1_2,
		BEST_SCORE_STAGE_2_1_3,
		BEST_SCORE_STAGE_2_1_4,
		BEST_SCORE_STAGE_2_2_1,
		BEST_SCORE_STAGE_2_2_2,
		BEST_SCORE_STAGE_2_2_3,
		BEST_SCORE_STAGE_2_2_4,
		BEST_SCORE_STAGE_2_3_1,
		BEST_SCORE_STAGE_2_3_2,
		BEST_SCORE_STAGE_2_3_3,
		BEST_SCORE_STAGE_2_3_4,
		BEST_SCORE_STAGE_2_4_1,
		BEST_SCORE_STAGE_2_4_2,
		BEST_SCORE_STAGE_2_4_3,
		BEST_SCORE_STAGE_2_4_4,
		BEST_SCORE_STAGE_2_5_1,
		BEST_SCORE_STAGE_2_5_2,
		BEST_SCORE_STAGE_2_5_3,
		BEST_SCORE_STAGE_2_5_4,
		BEST_SCORE_STAGE_2_6_1,
		BEST_SCORE_STAGE_2_EX,
		BEST_SCORE_STAGE_3_1_1,
		BEST_SCORE_STAGE_3_1_2,
		BEST_SCORE_STAGE_3_1_3,
		BEST_SCORE_STAGE_3_1_4,
		BEST_SCORE_STAGE_3_2_1,
		BEST_SCORE_STAGE_3_2_2,
		BEST_SCORE_STAGE_3_2_3,
		BEST_SCORE_STAGE_3_2_4,
		BEST_SCORE_STAGE_3_3_1,
		BEST_SCORE_STAGE_3_3_2,
		BEST_SCORE_STAGE_3_3_3,
		BEST_SCORE_STAGE_3_3_4,
		BEST_SCORE_STAGE_3_4_1,
		BEST_SCORE_STAGE_3_4_2,
		BEST_SCORE_STAGE_3_4_3,
		BEST_SCORE_STAGE_3_4_4,
		BEST_SCORE_STAGE_3_5_1,
		BEST_SCORE_STAGE_3_5_2,
		BEST_SCORE_STAGE_3_5_3,
		BEST_SCORE_STAGE_3_5_4,
		BEST_SCORE_STAGE_3_6_1,
		BEST_SCORE_STAGE_3_EX,
		BEST_SCORE_AMOUNT,

		/// <summary>
		/// Grades use the same 22-per-player layout as best scores; values come from the GRADE enum
		/// (1 to 4), with 0 as the starting value that formatData writes.
		/// </summary>
		GRADE_STAGE_1_1_1,
		GRADE_STAGE_1_1_2,
		GRADE_STAGE_1_1_3,
		GRADE_STAGE_1_1_4,
		GRADE_STAGE_1_2_1,
		GRADE_STAGE_1_2_2,
		GRADE_STAGE_1_2_3,
		GRADE_STAGE_1_2_4,
		GRADE_STAGE_1_3_1,
		GRADE_STAGE_1_3_2,
		GRADE_STAGE_1_3_3,
		GRADE_STAGE_1_3_4,
		GRADE_STAGE_1_4_1,
		GRADE_STAGE_1_4_2,
		GRADE_STAGE_1_4_3,
		GRADE_STAGE_1_4_4,
		GRADE_STAGE_1_5_1,
		GRADE_STAGE_1_5_2,
		GRADE_STAGE_1_5_3,
		GRADE_STAGE_1_5_4,
		GRADE_STAGE_1_6_1,
		GRADE_STAGE_1_EX,
		GRADE_STAGE_2_1_1,
		GRADE_STAGE_2_1_2,
		GRADE_STAGE_2_1_3,
		GRADE_STAGE_2_1_4,
		GRADE_STAGE_2_2_1,
		GRADE_STAGE_2_2_2,
		GRADE_STAGE_2_2_3,
		GRADE_STAGE_2_2_4,
		GRADE_STAGE_2_3_1,
		GRADE_STAGE_2_3_2,
		GRADE_STAGE_2_3_3,
		GRADE_STAGE_2_3_4,
		GRADE_STAGE_2_4_1,
		GRADE_STAGE_2_4_2,
		GRADE_STAGE_2_4_3,
		GRADE_STAGE_2_4_4,
		GRADE_STAGE_2_5_1,
		GRADE_STAGE_2_5_2,
		GRADE_STAGE_2_5_3,
		GRADE_STAGE_2_5_4,
		GRADE_STAGE_2_6_1,
		GRADE_STAGE_2_EX,
		GRADE_STAGE_3_1_1,
		GRADE_STAGE_3_1_2,
		GRADE_STAGE_3_1_3,
		GRADE_STAGE_3_1_4,
		GRADE_STAGE_3_2_1,
		GRADE_STAGE_3_2_2,
		GRADE_STAGE_3_2_3,
		GRADE_STAGE_3_2_4,
		GRADE_STAGE_3_3_1,
		GRADE_STAGE_3_3_2,
		GRADE_STAGE_3_3_3,
		GRADE_STAGE_3_3_4,
		GRADE_STAGE_3_4_1,
		GRADE_STAGE_3_4_2,
		GRADE_STAGE_3_4_3,
		GRADE_STAGE_3_4_4,
		GRADE_STAGE_3_5_1,
		GRADE_STAGE_3_5_2,
		GRADE_STAGE_3_5_3,
		GRADE_STAGE_3_5_4,
		GRADE_STAGE_3_6_1,
		GRADE_STAGE_3_EX,

		/// <summary>
		/// Twenty weapon slots per player, first as open flags and then as owned flags. formatData
		/// opens and gives slot 01 of each player, and only slots 01 to 05 are counted by
		/// getWeaponCount and getTotalGrade.
		/// </summary>
		IS_OPEN_WEAPON_1_01,
		IS_OPEN_WEAPON_1_02,
		IS_OPEN_WEAPON_1_03,
		IS_OPEN_WEAPON_1_04,
		IS_OPEN_WEAPON_1_05,
		IS_OPEN_WEAPON_1_06,
		IS_OPEN_WEAPON_1_07,
		IS_OPEN_WEAPON_1_08,
		IS_OPEN_WEAPON_1_09,
		IS_OPEN_WEAPON_1_10,
		IS_OPEN_WEAPON_1_11,
		IS_OPEN_WEAPON_1_12,
		IS_OPEN_WEAPON_1_13,
		IS_OPEN_WEAPON_1_14,
		IS_OPEN_WEAPON_1_15,
		IS_OPEN_WEAPON_1_16,
		IS_OPEN_WEAPON_1_17,
		IS_OPEN_WEAPON_1_18,
		IS_OPEN_WEAPON_1_19,
		IS_OPEN_WEAPON_1_20,
		IS_OPEN_WEAPON_2_01,
		IS_OPEN_WEAPON_2_02,
		IS_OPEN_WEAPON_2_03,
		IS_OPEN_WEAPON_2_04,
		IS_OPEN_WEAPON_2_05,
		IS_OPEN_WEAPON_2_06,
		IS_OPEN_WEAPON_2_07,
		IS_OPEN_WEAPON_2_08,
		IS_OPEN_WEAPON_2_09,
		IS_OPEN_WEAPON_2_10,
		IS_OPEN_WEAPON_2_11,
		IS_OPEN_WEAPON_2_12,
		IS_OPEN_WEAPON_2_13,
		IS_OPEN_WEAPON_2_14,
		IS_OPEN_WEAPON_2_15,
		IS_OPEN_WEAPON_2_16,
		IS_OPEN_WEAPON_2_17,
		IS_OPEN_WEAPON_2_18,
		IS_OPEN_WEAPON_2_19,
		IS_OPEN_WEAPON_2_20,
		IS_OPEN_WEAPON_3_01,
		IS_OPEN_WEAPON_3_02,
		IS_OPEN_WEAPON_3_03,
		IS_OPEN_WEAPON_3_04,
		IS_OPEN_WEAPON_3_05,
		IS_OPEN_WEAPON_3_06,
		IS_OPEN_WEAPON_3_07,
		IS_OPEN_WEAPON_3_08,
		IS_OPEN_WEAPON_3_09,
		IS_OPEN_WEAPON_3_10,
		IS_OPEN_WEAPON_3_11,
		IS_OPEN_WEAPON_3_12,
		IS_OPEN_WEAPON_3_13,
		IS_OPEN_WEAPON_3_14,
		IS_OPEN_WEAPON_3_15,
		IS_OPEN_WEAPON_3_16,
		IS_OPEN_WEAPON_3_17,
		IS_OPEN_WEAPON_3_18,
		IS_OPEN_WEAPON_3_19,
		IS_OPEN_WEAPON_3_20,
		HAVE_WEAPON_1_01,
		HAVE_WEAPON_1_02,
		HAVE_WEAPON_1_03,
		HAVE_WEAPON_1_04,
		HAVE_WEAPON_1_05,
		HAVE_WEAPON_1_06,
		HAVE_WEAPON_1_07,
		HAVE_WEAPON_1_08,
		HAVE_WEAPON_1_09,
		HAVE_WEAPON_1_10,
		HAVE_WEAPON_1_11,
		HAVE_WEAPON_1_12,
		HAVE_WEAPON_1_13,
		HAVE_WEAPON_1_14,
		HAVE_WEAPON_1_15,
		HAVE_WEAPON_1_16,
		HAVE_WEAPON_1_17,
		HAVE_WEAPON_1_18,
		HAVE_WEAPON_1_19,
		HAVE_WEAPON_1_20,
		HAVE_WEAPON_2_01,
		HAVE_WEAPON_2_02,
		HAVE_WEAPON_2_03,
		HAVE_WEAPON_2_04,
		HAVE_WEAPON_2_05,
		HAVE_WEAPON_2_06,
		HAVE_WEAPON_2_07,
		HAVE_WEAPON_2_08,
		HAVE_WEAPON_2_09,
		HAVE_WEAPON_2_10,
		HAVE_WEAPON_2_11,
		HAVE_WEAPON_2_12,
		HAVE_WEAPON_2_13,
		HAVE_WEAPON_2_14,
		HAVE_WEAPON_2_15,
		HAVE_WEAPON_2_16,
		HAVE_WEAPON_2_17,
		HAVE_WEAPON_2_18,
		HAVE_WEAPON_2_19,
		HAVE_WEAPON_2_20,
		HAVE_WEAPON_3_01,
		HAVE_WEAPON_3_02,
		HAVE_WEAPON_3_03,
		HAVE_WEAPON_3_04,
		HAVE_WEAPON_3_05,
		HAVE_WEAPON_3_06,
		HAVE_WEAPON_3_07,
		HAVE_WEAPON_3_08,
		HAVE_WEAPON_3_09,
		HAVE_WEAPON_3_10,
		HAVE_WEAPON_3_11,
		HAVE_WEAPON_3_12,
		HAVE_WEAPON_3_13,
		HAVE_WEAPON_3_14,
		HAVE_WEAPON_3_15,
		HAVE_WEAPON_3_16,
		HAVE_WEAPON_3_17,
		HAVE_WEAPON_3_18,
		HAVE_WEAPON_3_19,
		HAVE_WEAPON_3_20,
		USE_WEAPON_PLAYER_1,
		USE_WEAPON_PLAYER_2,
		USE_WEAPON_PLAYER_3,
		HAVE_MAGNET_1,
		HAVE_MAGNET_2,
		HAVE_MAGNET_3,

		COIN_AMOUNT,
		DESTROY_AMOUNT,
		EAT_COUNT,
		DRINK_COUNT,
		
		DIFFICULTY,
		IS_WATCH_CREDIT,

		CONSUMABLE_COIN_01,
		CONSUMABLE_COIN_02,
		CONSUMABLE_COIN_03,
		
		/// <summary>
		/// Returned by the getKey methods when the numbers match no stage. It has its own entry in
		/// SAVE_KEY_STRING, so it is written to the file like any other key (empty unless set), and
		/// reading it gives "0".
		/// </summary>
		NULL
	}
	
	/// <summary>
	/// Names written to and read from the file, in the same order as SAVE_KEY. getHashDataAsString
	/// walks this array, so only names listed here are saved, and the array fixes the order of
	/// pairs in the file.
	/// </summary>
	public readonly string[] SAVE_KEY_STRING = 
	{
		"PLAY_TIME_AMOUNT",

		"COIN_1",
		"MESHI_1",
		"SAKE_1",
		"COIN_2",
		"MESHI_2",
		"SAKE_2",
		"COIN_3",
		"MESHI_3",
		"SAKE_3",
		"MAX_MESHI_1",
		"MAX_SAKE_1",
		"MAX_MESHI_2",
		"MAX_SAKE_2",
		"MAX_MESHI_3",
		"MAX_SAKE_3",
		"DONT_DISPLAY_REVIEW",
		"DISPLAY_TUTORIAL",
		"USE_SOUND",
		"USE_VIBRATION",
		"GRAPHIC_QUALITY",
		"LANGUAGE",
		
		"IS_CLEAR_STAGE_1_1_1",
		"IS_CLEAR_STAGE_1_1_2",
		"IS_CLEAR_STAGE_1_1_3",
		"IS_CLEAR_STAGE_1_1_4",
		"IS_CLEAR_STAGE_1_2_1",
		"IS_CLEAR_STAGE_1_2_2",
		"IS_CLEAR_STAGE_1_2_3",
		"IS_CLEAR_STAGE_1_2_4",
		"IS_CLEAR_STAGE_1_3_1",
		"IS_CLEAR_STAGE_1_3_2",
		"IS_CLEAR_STAGE_1_3_3",
		"IS_CLEAR_STAGE_1_3_4",
		"IS_CLEAR_STAGE_1_4_1",
		"IS_CLEAR_STAGE_1_4_2",
		"IS_CLEAR_STAGE_1_4_3",
		"IS_CLEAR_STAGE_1_4_4",
		"IS_CLEAR_STAGE_1_5_1",
		"IS_CLEAR_STAGE_1_5_2",
		"IS_CLEAR_STAGE_1_5_3",
		"IS_CLEAR_STAGE_1_5_4",
		"IS_CLEAR_STAGE_1_6_1",
		"IS_CLEAR_STAGE_2_1_1",
		"IS_CLEAR_STAGE_2_1_2",
		"IS_CLEAR_STAGE_2_1_3",
		"IS_CLEAR_STAGE_2_1_4",
		"IS_CLEAR_STAGE_2_2_1",
		"IS_CLEAR_STAGE_2_2_2",
		"IS_CLEAR_STAGE_2_2_3",
		"IS_CLEAR_STAGE_2_2_4",
		"IS_CLEAR_STAGE_2_3_1",
		"IS_CLEAR_STAGE_2_3_2",
		"IS_CLEAR_STAGE_2_3_3",
		"IS_CLEAR_STAGE_2_3_4",
		"IS_CLEAR_STAGE_2_4_1",
		"IS_CLEAR_STAGE_2_4_2",
		"IS_CLEAR_STAGE_2_4_3",
		"IS_CLEAR_STAGE_2_4_4",
		"IS_CLEAR_STAGE_2_5_1",
		"IS_CLEAR_STAGE_2_5_2",
		"IS_CLEAR_STAGE_2_5_3",
		"IS_CLEAR_STAGE_2_5_4",
		"IS_CLEAR_STAGE_2_6_1",
		"IS_CLEAR_STAGE_3_1_1",
		"IS_CLEAR_STAGE_3_1_2",
		"IS_CLEAR_STAGE_3_1_3",
		"IS_CLEAR_STAGE_3_1_4",
		"IS_CLEAR_STAGE_3_2_1",
		"IS_CLEAR_STAGE_3_2_2",
		"IS_CLEAR_STAGE_3_2_3",
		"IS_CLEAR_STAGE_3_2_4",
		"IS_CLEAR_STAGE_3_3_1",
		"IS_CLEAR_STAGE_3_3_2",
		"IS_CLEAR_STAGE_3_3_3",
		"IS_CLEAR_STAGE_3_3_4",
		"IS_CLEAR_STAGE_3_4_1",
		"IS_CLEAR_STAGE_3_4_2",
		"IS_CLEAR_STAGE_3_4_3",
		"IS_CLEAR_STAGE_3_4_4",
		"IS_CLEAR_STAGE_3_5_1",
		"IS_CLEAR_STAGE_3_5_2",
		"IS_CLEAR_STAGE_3_5_3",
		"IS_CLEAR_STAGE_3_5_4",
		"IS_CLEAR_STAGE_3_6_1",
		
		"BEST_SCORE_STAGE_1_1_1",
		"BEST_SCORE_STAGE_1_1_2",
		"BEST_SCORE_STAGE_1_1_3",
		"BEST_SCORE_STAGE_1_1_4",
		"BEST_SCORE_STAGE_1_2_1",
		"BEST_SCORE_STAGE_1_2_2",
		"BEST_SCORE_STAGE_1_2_3",
		"BEST_SCORE_STAGE_1_2_4",
		"BEST_SCORE_STAGE_1_3_1",
		"BEST_SCORE_STAGE_1_3_2",
		"BEST_SCORE_STAGE_1_3_3",
		"BEST_SCORE_STAGE_1_3_4",
		"BEST_SCORE_STAGE_1_4_1",
		"BEST_SCORE_STAGE_1_4_2",
		"BEST_SCORE_STAGE_1_4_3",
		"BEST_SCORE_STAGE_1_4_4",
		"BEST_SCORE_STAGE_1_5_1",
		"BEST_SCORE_STAGE_1_5_2",
		"BEST_SCORE_STAGE_1_5_3",
		"BEST_SCORE_STAGE_1_5_4",
		"BEST_SCORE_STAGE_1_6_1",
		"BEST_SCORE_STAGE_1_EX",
		"BEST_SCORE_STAGE_2_1_1",
		"BEST_SCORE_STAGE_2_1_2",
		"BEST_SCORE_STAGE_2_1_3",
		"BEST_SCORE_STAGE_2_1_4",
		"BEST_SCORE_STAGE_2_2_1",
		"BEST_SCORE_STAGE_2_2_2",
		"BEST_SCORE_STAGE_2_2_3",
		"BEST_SCORE_STAGE_2_2_4",
		"BEST_SCORE_STAGE_2_3_1",
		"BEST_SCORE_STAGE_2_3_2",
		"BEST_SCORE_STAGE_2_3_3",
		"BEST_SCORE_STAGE_2_3_4",
		"BEST_SCORE_STAGE_2_4_1",
		"BEST_SCORE_STAGE_2_4_2",
		"BEST_SCORE_STAGE_2_4_3",
		"BEST_SCORE_STAGE_2_4_4",
		"BEST_SCORE_STAGE_2_5_1",
		"BEST_SCORE_STAGE_2_5_2",
		"BEST_SCORE_STAGE_2_5_3",
		"BEST_SCORE_STAGE_2_5_4",
		"BEST_SCORE_STAGE_2_6_1",
		"BEST_SCORE_STAGE_2_EX",
		"BEST_SCORE_STAGE_3_1_1",
		"BEST_SCORE_STAGE_3_1_2",
		"BEST_SCORE_STAGE_3_1_3",
		"BEST_SCORE_STAGE_3_1_4",
		"BEST_SCORE_STAGE_3_2_1",
		"BEST_SCORE_STAGE_3_2_2",
		"BEST_SCORE_STAGE_3_2_3",
		"BEST_SCORE_STAGE_3_2_4",
		"BEST_SCORE_STAGE_3_3_1",
		"BEST_SCORE_STAGE_3_3_2",
		"BEST_SCORE_STAGE_3_3_3",
		"BEST_SCORE_STAGE_3_3_4",
		"BEST_SCORE_STAGE_3_4_1",
		"BEST_SCORE_STAGE_3_4_2",
		"BEST_SCORE_STAGE_3_4_3",
		"BEST_SCORE_STAGE_3_4_4",
		"BEST_SCORE_STAGE_3_5_1",
		"BEST_SCORE_STAGE_3_5_2",
		"BEST_SCORE_STAGE_3_5_3",
		"BEST_SCORE_STAGE_3_5_4",
		"BEST_SCORE_STAGE_3_6_1",
		"BEST_SCORE_STAGE_3_EX",
		"BEST_SCORE_AMOUNT",

		"GRADE_STAGE_1_1_1",
		"GRADE_STAGE_1_1_2",
		"GRADE_STAGE_1_1_3",
		"GRADE_STAGE_1_1_4",
		"GRADE_STAGE_1_2_1",
		"GRADE_STAGE_1_2_2",
		"GRADE_STAGE_1_2_3",
		"GRADE_STAGE_1_2_4",
		"GRADE_STAGE_1_3_1",
		"GRADE_STAGE_1_3_2",
		"GRADE_STAGE_1_3_3",
		"GRADE_STAGE_1_3_4",
		"GRADE_STAGE_1_4_1",
		"GRADE_STAGE_1_4_2",
		"GRADE_STAGE_1_4_3",
		"GRADE_STAGE_1_4_4",
		"GRADE_STAGE_1_5_1",
		"GRADE_STAGE_1_5_2",
		"GRADE_STAGE_1_5_3",
		"GRADE_STAGE_1_5_4",
		"GRADE_STAGE_1_6_1",
		"GRADE_STAGE_1_EX",
		"GRADE_STAGE_2_1_1",
		"GRADE_STAGE_2_1_2",
		"GRADE_STAGE_2_1_3",
		"GRADE_STAGE_2_1_4",
		"GRADE_STAGE_2_2_1",
		"GRADE_STAGE_2_2_2",
		"GRADE_STAGE_2_2_3",
		"GRADE_STAGE_2_2_4",
		"GRADE_STAGE_2_3_1",
		"GRADE_STAGE_2_3_2",
		"GRADE_STAGE_2_3_3",
		"GRADE_STAGE_2_3_4",
		"GRADE_STAGE_2_4_1",
		"GRADE_STAGE_2_4_2",
		"GRADE_STAGE_2_4_3",
		"GRADE_STAGE_2_4_4",
		"GRADE_STAGE_2_5_1",
		"GRADE_STAGE_2_5_2",
		"GRADE_STAGE_2_5_3",
		"GRADE_STAGE_2_5_4",
		"GRADE_STAGE_2_6_1",
		"GRADE_STAGE_2_EX",
		"GRADE_STAGE_3_1_1",
		"GRADE_STAGE_3_1_2",
		"GRADE_STAGE_3_1_3",
		"GRADE_STAGE_3_1_4",
		"GRADE_STAGE_3_2_1",
		"GRADE_STAGE_3_2_2",
		"GRADE_STAGE_3_2_3",
		"GRADE_STAGE_3_2_4",
		"GRADE_STAGE_3_3_1",
		"GRADE_STAGE_3_3_2",
		"GRADE_STAGE_3_3_3",
		"GRADE_STAGE_3_3_4",
		"GRADE_STAGE_3_4_1",
		"GRADE_STAGE_3_4_2",
		"GRADE_STAGE_3_4_3",
		"GRADE_STAGE_3_4_4",
		"GRADE_STAGE_3_5_1",
		"GRADE_STAGE_3_5_2",
		"GRADE_STAGE_3_5_3",
		"GRADE_STAGE_3_5_4",
		"GRADE_STAGE_3_6_1",
		"GRADE_STAGE_3_EX",

		"IS_OPEN_WEAPON_1_01",
		"IS_OPEN_WEAPON_1_02",
		"IS_OPEN_WEAPON_1_03",
		"IS_OPEN_WEAPON_1_04",
		"IS_OPEN_WEAPON_1_05",
		"IS_OPEN_WEAPON_1_06",
		"IS_OPEN_WEAPON_1_07",
		"IS_OPEN_WEAPON_1_08",
		"IS_OPEN_WEAPON_1_09",
		"IS_OPEN_WEAPON_1_10",
		"IS_OPEN_WEAPON_1_11",
		"IS_OPEN_WEAPON_1_12",
		"IS_OPEN_WEAPON_1_13",
		"IS_OPEN_WEAPON_1_14",
		"IS_OPEN_WEAPON_1_15",
		"IS_OPEN_WEAPON_1_16",
		"IS_OPEN_WEAPON_1_17",
		"IS_OPEN_WEAPON_1_18",
		"IS_OPEN_WEAPON_1_19",
		"IS_OPEN_WEAPON_1_20",
		"IS_OPEN_WEAPON_2_01",
		"IS_OPEN_WEAPON_2_02",
		"IS_OPEN_WEAPON_2_03",
		"IS_OPEN_WEAPON_2_04",
		"IS_OPEN_WEAPON_2_05",
		"IS_OPEN_WEAPON_2_06",
		"IS_OPEN_WEAPON_2_07",
		"IS_OPEN_WEAPON_2_08",
		"IS_OPEN_WEAPON_2_09",
		"IS_OPEN_WEAPON_2_10",
		"IS_OPEN_WEAPON_2_11",
		"IS_OPEN_WEAPON_2_12",
		"IS_OPEN_WEAPON_2_13",
		"IS_OPEN_WEAPON_2_14",
		"IS_OPEN_WEAPON_2_15",
		"IS_OPEN_WEAPON_2_16",
		"IS_OPEN_WEAPON_2_17",
		"IS_OPEN_WEAPON_2_18",
		"IS_OPEN_WEAPON_2_19",
		"IS_OPEN_WEAPON_2_20",
		"IS_OPEN_WEAPON_3_01",
		"IS_OPEN_WEAPON_3_02",
		"IS_OPEN_WEAPON_3_03",
		"IS_OPEN_WEAPON_3_04",
		"IS_OPEN_WEAPON_3_05",
		"IS_OPEN_WEAPON_3_06",
		"IS_OPEN_WEAPON_3_07",
		"IS_OPEN_WEAPON_3_08",
		"IS_OPEN_WEAPON_3_09",
		"IS_OPEN_WEAPON_3_10",
		"IS_OPEN_WEAPON_3_11",
		"IS_OPEN_WEAPON_3_12",
		"IS_OPEN_WEAPON_3_13",
		"IS_OPEN_WEAPON_3_14",
		"IS_OPEN_WEAPON_3_15",
		"IS_OPEN_WEAPON_3_16",
		"IS_OPEN_WEAPON_3_17",
		"IS_OPEN_WEAPON_3_18",
		"IS_OPEN_WEAPON_3_19",
		"IS_OPEN_WEAPON_3_20",
		"HAVE_WEAPON_1_01",
		"HAVE_WEAPON_1_02",
		"HAVE_WEAPON_1_03",
		"HAVE_WEAPON_1_04",
		"HAVE_WEAPON_1_05",
		"HAVE_WEAPON_1_06",
		"HAVE_WEAPON_1_07",
		"HAVE_WEAPON_1_08",
		"HAVE_WEAPON_1_09",
		"HAVE_WEAPON_1_10",
		"HAVE_WEAPON_1_11",
		"HAVE_WEAPON_1_12",
		"HAVE_WEAPON_1_13",
		"HAVE_WEAPON_1_14",
		"HAVE_WEAPON_1_15",
		"HAVE_WEAPON_1_16",
		"HAVE_WEAPON_1_17",
		"HAVE_WEAPON_1_18",
		"HAVE_WEAPON_1_19",
		"HAVE_WEAPON_1_20",
		"HAVE_WEAPON_2_01",
		"HAVE_WEAPON_2_02",
		"HAVE_WEAPON_2_03",
		"HAVE_WEAPON_2_04",
		"HAVE_WEAPON_2_05",
		"HAVE_WEAPON_2_06",
		"HAVE_WEAPON_2_07",
		"HAVE_WEAPON_2_08",
		"HAVE_WEAPON_2_09",
		"HAVE_WEAPON_2_10",
		"HAVE_WEAPON_2_11",
		"HAVE_WEAPON_2_12",
		"HAVE_WEAPON_2_13",
		"HAVE_WEAPON_2_14",
		"HAVE_WEAPON_2_15",
		"HAVE_WEAPON_2_16",
		"HAVE_WEAPON_2_17",
		"HAVE_WEAPON_2_18",
		"HAVE_WEAPON_2_19",
		"HAVE_WEAPON_2_20",
		"HAVE_WEAPON_3_01",
		"HAVE_WEAPON_3_02",
		"HAVE_WEAPON_3_03",
		"HAVE_WEAPON_3_04",
		"HAVE_WEAPON_3_05",
		"HAVE_WEAPON_3_06",
		"HAVE_WEAPON_3_07",
		"HAVE_WEAPON_3_08",
		"HAVE_WEAPON_3_09",
		"HAVE_WEAPON_3_10",
		"HAVE_WEAPON_3_11",
		"HAVE_WEAPON_3_12",
		"HAVE_WEAPON_3_13",
		"HAVE_WEAPON_3_14",
		"HAVE_WEAPON_3_15",
		"HAVE_WEAPON_3_16",
		"HAVE_WEAPON_3_17",
		"HAVE_WEAPON_3_18",
		"HAVE_WEAPON_3_19",
		"HAVE_WEAPON_3_20",
		"USE_WEAPON_PLAYER_1",
		"USE_WEAPON_PLAYER_2",
		"USE_WEAPON_PLAYER_3",
		"HAVE_MAGNET_1",
		"HAVE_MAGNET_2",
		"HAVE_MAGNET_3",

		"COIN_AMOUNT",
		"DESTROY_AMOUNT",
		"EAT_COUNT",
		"DRINK_COUNT",

		"DIFFICULTY",
		"IS_WATCH_CREDIT",
		
		"CONSUMABLE_COIN_01",
		"CONSUMABLE_COIN_02",
		"CONSUMABLE_COIN_03",
		
		"NULL"
	};
	
	/// <summary>
	/// Encrypts the whole table and writes it over the save file. The plain text from
	/// getHashDataAsString goes through an AES encryptor into memory, the ciphertext bytes become
	/// an uppercase hex string, and that string's UTF-8 bytes are written with FileMode.Create,
	/// which truncates an existing file first.
	/// </summary>
	public void Save()
	{
		// Spins, logging on each turn, while another Save holds the flag; when the flag is already
		// false the loop body never runs.
		while( is_writting ) { Debug.Log( "wait" ); }
		is_writting = true;
		try {
			// Key and IV bytes are rebuilt from the constants on every call, so each save and load
			// uses the same pair.
			byte[] key_array = System.Text.Encoding.UTF8.GetBytes( key );
			byte[] vec_array = System.Text.Encoding.UTF8.GetBytes( vec );
			// RijndaelManaged keeps its defaults here: 128-bit blocks, CBC mode and PKCS7 padding,
			// with the key length taken from key_array.
			RijndaelManaged crypto = new RijndaelManaged();
			MemoryStream memory_stream = new MemoryStream();
			// In Write mode the CryptoStream encrypts whatever is written to it and passes the
			// ciphertext on to memory_stream.
			CryptoStream cypto_stream = new CryptoStream( memory_stream, crypto.CreateEncryptor( key_array, vec_array ), CryptoStreamMode.Write );
			// Logs the plain text; it is built a second time for the encryption below, and both
			// calls give the same text because nothing changes the table in between.
			Debug.Log( "save data: " + getHashDataAsString() ); 
			byte[] data = System.Text.Encoding.UTF8.GetBytes( getHashDataAsString() );
			cypto_stream.Write( data, 0, data.Length );
			// Encrypts the last, padded block; without this call memory_stream would lack the
			// final block and ToArray below would return too few bytes. PKCS7 always adds 1 to 16
			// bytes, so a 100-byte text becomes 112 bytes of ciphertext and 224 hex characters in
			// the file, while a 112-byte text becomes 128 bytes.
			cypto_stream.FlushFinalBlock();
			// BitConverter gives two uppercase hex digits per byte, so the file holds only 0-9 and
			// A-F and is twice as long as the ciphertext.
			byte[] strByte = System.Text.Encoding.UTF8.GetBytes( byte2HexString(memory_stream.ToArray()) );
			// getDataPath picks the location per platform; where it returns null, File.Open throws
			// ArgumentNullException here and the finally block still clears the flag.
			Stream filestream = File.Open( getDataPath() , FileMode.Create );
			filestream.Write( strByte, 0, strByte.Length );
			cypto_stream.Close();
			memory_stream.Close();
			filestream.Close();
		} finally {
			// The flag is cleared even when a step above throws, so a later Save or LoadForce does
			// not wait forever.
			is_writting = false;
		}
	}
	
	/// <summary>
	/// Reads the file only when the table is empty, so calling it after getInstance does nothing
	/// and keeps values set since; LoadForce re-reads the file regardless.
	/// </summary>
	public bool Load() {
		// Any entry counts as loaded, including one set with setData before any load.
		if( save_data.Count > 0 ) { return true; }
		return this.LoadForce();
	}
	
	/// <summary>
	/// Reads the hex text from the file, turns it back into ciphertext, decrypts it with the same
	/// key and IV as Save and hands the plain text to setLoadedDataToHash. Returns false only when
	/// the file does not exist; a damaged file makes one of the steps throw instead of returning
	/// false.
	/// </summary>
	public bool LoadForce() {
		// Waits while a Save holds the flag, so a file that is still being written is not read.
		while( is_writting ) { Debug.Log( "wait" ); }
		// File.Exists is false both for a missing file and for a null path, so the first run and
		// unsupported platforms return here with the table left as it was.
		if( !File.Exists( getDataPath() ) ) { return false; }
		Stream filestream = File.Open( getDataPath() , FileMode.Open );
		byte[] strByte;
		try {
			// The file is read whole, decoded as UTF-8 text and turned back into bytes two hex
			// digits at a time; a non-hex character makes Convert.ToByte throw FormatException.
			strByte = hexString2Byte(System.Text.Encoding.UTF8.GetString( readByteData( filestream ) ));
		} finally {
			// Closed before anything that a damaged file makes throw, so no handle stays open.
			filestream.Close();
		}
		// Same key and IV bytes as Save; a different key fails at decryption, and a different IV
		// garbles the first 16 bytes of text.
		byte[] key_array = System.Text.Encoding.UTF8.GetBytes( key );
		byte[] vec_array = System.Text.Encoding.UTF8.GetBytes( vec );
		RijndaelManaged crypto = new RijndaelManaged();
		MemoryStream memory_stream = new MemoryStream();
		// The same CryptoStream set-up as in Save, but with a decryptor, so ciphertext written in
		// comes out as plain text in memory_stream.
		CryptoStream cypto_stream = new CryptoStream( memory_stream, crypto.CreateDecryptor( key_array, vec_array ), CryptoStreamMode.Write );
		cypto_stream.Write(strByte, 0, strByte.Length);
		// Decrypts the final block and strips the PKCS7 padding. A wrong key usually shows up here
		// as a CryptographicException because the padding does not check out, and so does
		// ciphertext whose length is not a multiple of 16.
		cypto_stream.FlushFinalBlock();
		// UTF-8 matches the encoding Save used for the text from getHashDataAsString.
		string read_string = System.Text.Encoding.UTF8.GetString( memory_stream.ToArray() );
		// Pairs are merged into the current table: names in the file replace existing values, and
		// entries not in the file stay as they were.
		setLoadedDataToHash( read_string );
		cypto_stream.Close();
		memory_stream.Close();
		return true;
	}
	
	
	/// <summary>
	/// Exposes the flag held by Save; it is true only while a Save call is running.
	/// </summary>
	public bool IsWritting() {
		return is_writting;
	}
	#endregion
	
	
	#region CONVERTOR
	/// <summary>
	/// Stores a value under the name that SAVE_KEY_STRING holds at the key's position; the value
	/// must not contain ':' or ';', or it will not read back the same after Save and LoadForce.
	/// </summary>
	public void setData( SAVE_KEY key, string data ) {
		// Hashtable.Add throws ArgumentException for a name already present, so the old entry is
		// removed first; Remove does nothing when the name is absent, which makes this pair an
		// insert-or-replace.
		save_data.Remove( SAVE_KEY_STRING[(int)key] );
		save_data.Add( SAVE_KEY_STRING[(int)key], data );
	}
	
	/// <summary>
	/// Same as the string overload, storing data.ToString(); for example 250 is kept as "250" and
	/// read back by getDataAsInt as 250.
	/// </summary>
	public void setData( SAVE_KEY key, int data ) {
		save_data.Remove( SAVE_KEY_STRING[(int)key] );
		save_data.Add( SAVE_KEY_STRING[(int)key], data.ToString() );
	}
	
	/// <summary>
	/// Returns the stored text, or "0" when the name is absent or its value is empty. A key never
	/// set before a Save comes back empty after LoadForce, so both cases look like zero to callers.
	/// </summary>
	public string getData( SAVE_KEY key ) {
		// key.ToString() gives the member name, which is the same string setData used as long as
		// SAVE_KEY and SAVE_KEY_STRING agree; a value equal to the empty string is treated as
		// missing.
		if( save_data.Contains( key.ToString() ) && save_data[key.ToString()].ToString().CompareTo( string.Empty ) != 0 ) {
			return save_data[key.ToString()].ToString();
		}
		return "0";
	}
	
	/// <summary>
	/// Parses the stored text as an int, giving 0 when the name is absent or empty. Text that is
	/// not a whole number in int range, such as "1.5", makes int.Parse throw FormatException or
	/// OverflowException.
	/// </summary>
	public int getDataAsInt( SAVE_KEY key ) {
		if( save_data.Contains( key.ToString() ) && save_data[key.ToString()].ToString().CompareTo( string.Empty ) != 0 ) {
			return int.Parse(save_data[key.ToString()].ToString());
		}
		return 0;
	}
	
	/// <summary>
	/// Builds the text that Save encrypts: "name:value;" for each name in SAVE_KEY_STRING, in
	/// order. A name with no entry still appears with nothing between ':' and ';', because
	/// Hashtable returns null for it and null joins as an empty string; COIN_1 set to "5" and
	/// MESHI_1 never set give "COIN_1:5;MESHI_1:;".
	/// </summary>
	private string getHashDataAsString() {
		string _saveStr = string.Empty; 
		// Only names from SAVE_KEY_STRING are written, so an entry stored under any other name, as
		// setLoadedDataToHash can add, is left out of the next Save.
		foreach( string _key in SAVE_KEY_STRING ) {
			_saveStr += _key + SPLITTER1 + save_data[_key] + SPLITTER2;
		}
		return _saveStr;
	}
	
	/// <summary>
	/// Parses the text LoadForce decrypted back into the table. Each piece between ';' is split at
	/// ':', the first part becoming the name and the second the value, and anything after a second
	/// ':' in the same piece is dropped.
	/// </summary>
	private void setLoadedDataToHash( string data ) {
		// The text ends with ';', so the last element of the split is empty; the length check
		// below skips it, and also skips the empty piece left by any ";;".
		string[] _dataArray = data.Split(SPLITTER2);
		foreach( string _data in _dataArray ) {
			if( _data.Length < 1 ) { continue; }
			// A non-empty piece without ':' gives a one-element array, and _one[1] then throws
			// IndexOutOfRangeException, which stops the load with the earlier pairs already in the
			// table.
			string[] _one = _data.Split(SPLITTER1 );
			// Remove then Add, as in setData, so a later occurrence of a name overwrites both the
			// value already in the table and any earlier one in the same text.
			save_data.Remove( _one[0] );
			save_data.Add( _one[0], _one[1] );
		}
	}
	
	
	/// <summary>
	/// Chooses where the save file lives. The editor check comes first, so running in the editor
	/// always uses the test name under the project's Assets folder, whatever the build target; any
	/// other runtime platform gets null.
	/// </summary>
	private string getDataPath() {
		if( Application.isEditor ) {
			return Application.dataPath + "/Documents/" + SaveFileNameTest + ".txt";			
		} else if( Application.platform == RuntimePlatform.IPhonePlayer ) {
			// Drops the last five characters of dataPath, and the next line drops everything from
			// the last '/' on, climbing two levels. For a dataPath of the form
			// .../Container/Game.app/Data this gives .../Container, and the file becomes
			// .../Container/Documents/save.txt.
			string _aPath = Application.dataPath.Substring(0,Application.dataPath.Length-5);
       		 _aPath = _aPath.Substring(0, _aPath.LastIndexOf('/'));
			return  _aPath + "/Documents/" + SaveFileName + ".txt";
		} else if( Application.platform == RuntimePlatform.Android ) {
			// Android keeps the file directly in the app's persistent data folder, under the test
			// file name.
			return Application.persistentDataPath + "/" + SaveFileNameTest + ".txt";	
		}
		// Returned on every other platform; LoadForce then returns false because File.Exists(null)
		// is false.
		return null;
	}
	
	/// <summary>
	/// Copies a stream into a byte array by reading fixed-size chunks until Read returns 0. Read
	/// may return fewer bytes than asked for before the end, so only the count it returned is
	/// copied each turn, and a file larger than the buffer simply takes more turns.
	/// </summary>
	private byte[] readByteData( Stream stream ) {
		byte[] buffer = new byte[32768]; //適当な大きさで
		MemoryStream ms = new MemoryStream();
		while (true) {
		    int read = stream.Read (buffer, 0, buffer.Length);
		    if (read > 0) { ms.Write (buffer, 0, read); } 
		    else {  return ms.ToArray(); }
		}
	}
	
	/// <summary>
	/// Turns a hex string back into bytes, two characters per byte: "0A1B" gives {0x0A, 0x1B}. The
	/// count is Length / 2 rounded down, so an odd last character is ignored and an empty string
	/// gives an empty array.
	/// </summary>
	private byte[] hexString2Byte( string data ) {
		int num_data = data.Length / 2;
		byte[] arrByteData = new byte[num_data];
		for( int i=0; i<num_data; ++i ) {
			string _str = data.Substring(i*2,2);
			// Base 16 accepts upper and lower case digits; any other character throws
			// FormatException.
			arrByteData[i] = System.Convert.ToByte( _str,16 );
		}
		return arrByteData;
	}
	
	/// <summary>
	/// BitConverter.ToString gives "0A-1B" for {0x0A, 0x1B}; removing the dashes leaves "0A1B", the
	/// form hexString2Byte reads.
	/// </summary>
	private string byte2HexString( byte[] data ) {
		return BitConverter.ToString(data).Replace("-", "");
	}
	#endregion
	
	#region GETTER
	/// <summary>
	/// Returns the stage-clear key for a player (1 to 3), stage (1 to 6) and sub-stage (1 to 4, or
	/// only 1 for stage 6). Any other combination, EX stage ids included, falls through every
	/// switch and gives SAVE_KEY.NULL; for example (2, 3, 4) gives IS_CLEAR_STAGE_2_3_4 and (1, 6,
	/// 2) gives NULL.
	/// </summary>
	public SAVE_KEY getKeyIsClearStage( int player_id, int stage_id, int sub_stage_id ) {
		// Stays NULL unless a switch finds an exact match, so the switches need no default
		// branches.
		SAVE_KEY _key = SAVE_KEY.NULL;
		switch( player_id ) {
		case 1:
			switch( stage_id ) {
			case 1:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_1_1_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_1_1_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_1_1_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_1_1_4; break;
				}
				break;
			case 2:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_1_2_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_1_2_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_1_2_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_1_2_4; break;
				}
				break;
			case 3:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_1_3_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_1_3_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_1_3_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_1_3_4; break;
				}
				break;
			case 4:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_1_4_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_1_4_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_1_4_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_1_4_4; break;
				}
				break;
			case 5:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_1_5_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_1_5_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_1_5_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_1_5_4; break;
				}
				break;
			// Stage 6 has a single sub-stage; sub-stages 2 to 4 leave _key as NULL.
			case 6:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_1_6_1; break;
				}
				break;
			}
			break;
		case 2:
			switch( stage_id ) {
			case 1:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_2_1_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_2_1_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_2_1_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_2_1_4; break;
				}
				break;
			case 2:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_2_2_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_2_2_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_2_2_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_2_2_4; break;
				}
				break;
			case 3:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_2_3_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_2_3_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_2_3_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_2_3_4; break;
				}
				break;
			case 4:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_2_4_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_2_4_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_2_4_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_2_4_4; break;
				}
				break;
			case 5:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_2_5_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_2_5_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_2_5_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_2_5_4; break;
				}
				break;
			case 6:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_2_6_1; break;
				}
				break;
			}
			break;
		case 3:
			switch( stage_id ) {
			case 1:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_3_1_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_3_1_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_3_1_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_3_1_4; break;
				}
				break;
			case 2:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_3_2_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_3_2_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_3_2_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_3_2_4; break;
				}
				break;
			case 3:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_3_3_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_3_3_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_3_3_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_3_3_4; break;
				}
				break;
			case 4:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_3_4_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_3_4_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_3_4_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_3_4_4; break;
				}
				break;
			case 5:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_3_5_1; break;
				case 2: _key = SAVE_KEY.IS_CLEAR_STAGE_3_5_2; break;
				case 3: _key = SAVE_KEY.IS_CLEAR_STAGE_3_5_3; break;
				case 4: _key = SAVE_KEY.IS_CLEAR_STAGE_3_5_4; break;
				}
				break;
			case 6:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.IS_CLEAR_STAGE_3_6_1; break;
				}
				break;
			}
			break;
		}
		return _key;
	}
	
	
	/// <summary>
	/// Like getKeyIsClearStage, and stage_id -1 or 0 (the EX stage's id in SceneManager) maps to
	/// the player's EX stage whatever sub_stage_id is; sub_stage_id defaults to 1.
	/// </summary>
	public SAVE_KEY getKeyBestScoreStage( int player_id, int stage_id, int sub_stage_id=1 ) {
		// Stays NULL when the player, stage or sub-stage is out of range.
		SAVE_KEY _key = SAVE_KEY.NULL;
		// Folds 0 into -1 so the single case -1 in each player's switch covers both EX ids; a
		// regular stage 0 therefore cannot be looked up here.
		if( stage_id == 0 ) { stage_id = -1; }
		switch( player_id ) {
		case 1:
			switch( stage_id ) {
			case 1:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_1_1_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_1_1_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_1_1_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_1_1_4; break;
				}
				break;
			case 2:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_1_2_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_1_2_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_1_2_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_1_2_4; break;
				}
				break;
			case 3:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_1_3_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_1_3_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_1_3_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_1_3_4; break;
				}
				break;
			case 4:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_1_4_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_1_4_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_1_4_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_1_4_4; break;
				}
				break;
			case 5:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_1_5_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_1_5_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_1_5_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_1_5_4; break;
				}
				break;
			case 6:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_1_6_1; break;
				}
				break;
			// The EX key is chosen by the stage alone; sub_stage_id is not read on this path.
			case -1:
				_key = SAVE_KEY.BEST_SCORE_STAGE_1_EX;
				break;
			}
			break;
		case 2:
			switch( stage_id ) {
			case 1:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_2_1_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_2_1_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_2_1_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_2_1_4; break;
				}
				break;
			case 2:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_2_2_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_2_2_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_2_2_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_2_2_4; break;
				}
				break;
			case 3:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_2_3_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_2_3_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_2_3_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_2_3_4; break;
				}
				break;
			case 4:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_2_4_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_2_4_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_2_4_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_2_4_4; break;
				}
				break;
			case 5:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_2_5_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_2_5_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_2_5_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_2_5_4; break;
				}
				break;
			case 6:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_2_6_1; break;
				}
				break;
			case -1:
				_key = SAVE_KEY.BEST_SCORE_STAGE_2_EX;
				break;
			}
			break;
		case 3:
			switch( stage_id ) {
			case 1:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_3_1_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_3_1_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_3_1_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_3_1_4; break;
				}
				break;
			case 2:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_3_2_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_3_2_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_3_2_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_3_2_4; break;
				}
				break;
			case 3:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_3_3_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_3_3_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_3_3_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_3_3_4; break;
				}
				break;
			case 4:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_3_4_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_3_4_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_3_4_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_3_4_4; break;
				}
				break;
			case 5:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_3_5_1; break;
				case 2: _key = SAVE_KEY.BEST_SCORE_STAGE_3_5_2; break;
				case 3: _key = SAVE_KEY.BEST_SCORE_STAGE_3_5_3; break;
				case 4: _key = SAVE_KEY.BEST_SCORE_STAGE_3_5_4; break;
				}
				break;
			case 6:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.BEST_SCORE_STAGE_3_6_1; break;
				}
				break;
			case -1:
				_key = SAVE_KEY.BEST_SCORE_STAGE_3_EX;
				break;
			}
			break;
		}
		return _key;		
	}

	/// <summary>
	/// Grade values stored per stage; getTotalGrade divides by 4, so GOLD counts as full marks and
	/// the 0 that formatData writes counts as nothing.
	/// </summary>
	public enum GRADE {
		NORMAL = 1,
		BRONZE = 2,
		SILVER = 3,
		GOLD = 4,
	}
	
	/// <summary>
	/// Same mapping as getKeyBestScoreStage, including -1 or 0 for the EX stage.
	/// </summary>
	public SAVE_KEY getKeyGradeStage( int player_id, int stage_id, int sub_stage_id=1 ) {
		SAVE_KEY _key = SAVE_KEY.NULL;
		// As in getKeyBestScoreStage, 0 becomes -1 before the switches.
		if( stage_id == 0 ) { stage_id = -1; }
		switch( player_id ) {
		case 1:
			switch( stage_id ) {
			case 1:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_1_1_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_1_1_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_1_1_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_1_1_4; break;
				}
				break;
			case 2:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_1_2_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_1_2_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_1_2_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_1_2_4; break;
				}
				break;
			case 3:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_1_3_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_1_3_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_1_3_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_1_3_4; break;
				}
				break;
			case 4:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_1_4_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_1_4_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_1_4_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_1_4_4; break;
				}
				break;
			case 5:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_1_5_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_1_5_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_1_5_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_1_5_4; break;
				}
				break;
			case 6:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_1_6_1; break;
				}
				break;
			case -1:
				_key = SAVE_KEY.GRADE_STAGE_1_EX;
				break;
			}
			break;
		case 2:
			switch( stage_id ) {
			case 1:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_2_1_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_2_1_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_2_1_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_2_1_4; break;
				}
				break;
			case 2:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_2_2_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_2_2_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_2_2_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_2_2_4; break;
				}
				break;
			case 3:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_2_3_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_2_3_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_2_3_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_2_3_4; break;
				}
				break;
			case 4:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_2_4_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_2_4_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_2_4_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_2_4_4; break;
				}
				break;
			case 5:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_2_5_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_2_5_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_2_5_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_2_5_4; break;
				}
				break;
			case 6:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_2_6_1; break;
				}
				break;
			case -1:
				_key = SAVE_KEY.GRADE_STAGE_2_EX;
				break;
			}
			break;
		case 3:
			switch( stage_id ) {
			case 1:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_3_1_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_3_1_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_3_1_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_3_1_4; break;
				}
				break;
			case 2:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_3_2_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_3_2_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_3_2_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_3_2_4; break;
				}
				break;
			case 3:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_3_3_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_3_3_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_3_3_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_3_3_4; break;
				}
				break;
			case 4:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_3_4_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_3_4_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_3_4_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_3_4_4; break;
				}
				break;
			case 5:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_3_5_1; break;
				case 2: _key = SAVE_KEY.GRADE_STAGE_3_5_2; break;
				case 3: _key = SAVE_KEY.GRADE_STAGE_3_5_3; break;
				case 4: _key = SAVE_KEY.GRADE_STAGE_3_5_4; break;
				}
				break;
			case 6:
				switch( sub_stage_id ) {
				case 1: _key = SAVE_KEY.GRADE_STAGE_3_6_1; break;
				}
				break;
			case -1:
				_key = SAVE_KEY.GRADE_STAGE_3_EX;
				break;
			}
			break;
		}
		return _key;		
	}

	/* ハイスコア合計の取得 */
	public int culcScoreAmount( int playerId=0 ) {
		// Adds up best scores: playerId 0 sums all three players, 1 to 3 sums that player alone,
		// and any other id returns 0. Only the 21 regular stages per player are added, not the EX
		// scores or BEST_SCORE_AMOUNT; unset scores count as 0 through getDataAsInt, and int
		// additions wrap on overflow in C#'s default unchecked context.
		int _amount = 0;
		if( playerId == 0 || playerId == 1 ) {
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_1_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_1_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_1_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_1_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_2_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_2_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_2_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_2_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_3_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_3_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_3_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_3_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_4_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_4_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_4_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_4_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_5_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_5_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_5_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_5_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_1_6_1 );
		}
		if( playerId == 0 || playerId == 2 ) {
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_1_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_1_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_1_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_1_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_2_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_2_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_2_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_2_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_3_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_3_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_3_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_3_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_4_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_4_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_4_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_4_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_5_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_5_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_5_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_5_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_2_6_1 );
		}
		if( playerId == 0 || playerId == 3 ) {
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_1_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_1_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_1_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_1_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_2_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_2_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_2_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_2_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_3_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_3_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_3_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_3_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_4_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_4_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_4_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_4_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_5_1 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_5_2 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_5_3 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_5_4 );
			_amount += getDataAsInt( SAVE_KEY.BEST_SCORE_STAGE_3_6_1 );
		}
		return _amount;
	}
	
	/* SAVE_KEYのインデックスを取得する */
	public int getKeyIndex( string key ) {
		// Finds the position of a name in SAVE_KEY_STRING, which equals the int value of the
		// matching SAVE_KEY member, or returns -1 when nothing matches; "COIN_1" gives 1, since
		// PLAY_TIME_AMOUNT is at 0.
		int _index = -1;
		int _count = 0;
		foreach( string _key in SAVE_KEY_STRING ) {
			// The loop does not stop at a match, so if a name appeared twice the last position
			// would win; the names in the array all differ, so at most one entry matches.
			if( _key.CompareTo( key ) == 0 ) {
				_index = _count;
			}
			++_count;
		}
		return _index;
	}
	
	/* プレーヤーの総合評価を取得・整数化 */
	public float getTotalGrade( int player_id ) {
		// Scores a player from 0 to 100: stage grades weigh 70 and four owned weapons weigh 30,
		// and the sum is then rounded to the nearest whole number. The result is a whole number
		// returned as a float; a player id outside 1 to 3 leaves both parts at 0 and gives 0.
		float _grade = 0.0f;
		float _stage_grade = 0.0f, _weapon_grade = 0.0f;
		int _got_count = 0;
		switch( player_id ) {
		case 1:
			// Each line is one stage's four sub-stage grades: dividing the sum by 4 gives their
			// average, dividing by 4 again scales GOLD to 1, and dividing by 7 gives each of the
			// seven stage entries an equal share. Four GOLD grades give 16 / 4 / 4 / 7 = 1/7.
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_1_1_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_1_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_1_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_1_4))/4.0f/4.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_1_2_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_2_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_2_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_2_4))/4.0f/4.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_1_3_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_3_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_3_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_3_4))/4.0f/4.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_1_4_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_4_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_4_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_4_4))/4.0f/4.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_1_5_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_5_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_5_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_1_5_4))/4.0f/4.0f/7.0f;
			// Stage 6 and the EX stage have one grade each, so they divide by 1 instead of 4 and
			// still weigh 1/7 at GOLD; with all seven entries at GOLD, _stage_grade reaches 1.
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_1_6_1                                                                                                                              ))/4.0f/1.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_1_EX                                                                                                                              ))/4.0f/1.0f/7.0f;
			// Owned flags for weapons 02 to 05 are added, so with each flag at 1 or 0 the count
			// runs from 0 to 4; weapon 01, which formatData gives at the start, is not counted.
			_got_count = getDataAsInt( SAVE_KEY.HAVE_WEAPON_1_02 );
			_got_count += getDataAsInt( SAVE_KEY.HAVE_WEAPON_1_03 );
			_got_count += getDataAsInt( SAVE_KEY.HAVE_WEAPON_1_04 );
			_got_count += getDataAsInt( SAVE_KEY.HAVE_WEAPON_1_05 );
			// Scales the count to between 0 and 1; two of the four weapons give 0.5.
			_weapon_grade = (float)_got_count / 4f;
			break;
		case 2:
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_2_1_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_1_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_1_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_1_4))/4.0f/4.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_2_2_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_2_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_2_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_2_4))/4.0f/4.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_2_3_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_3_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_3_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_3_4))/4.0f/4.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_2_4_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_4_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_4_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_4_4))/4.0f/4.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_2_5_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_5_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_5_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_2_5_4))/4.0f/4.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_2_6_1                                                                                                                              ))/4.0f/1.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_2_EX                                                                                                                              ))/4.0f/1.0f/7.0f;
			_got_count = getDataAsInt( SAVE_KEY.HAVE_WEAPON_2_02 );
			_got_count += getDataAsInt( SAVE_KEY.HAVE_WEAPON_2_03 );
			_got_count += getDataAsInt( SAVE_KEY.HAVE_WEAPON_2_04 );
			_got_count += getDataAsInt( SAVE_KEY.HAVE_WEAPON_2_05 );
			_weapon_grade = (float)_got_count / 4f;
			break;
		case 3:
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_3_1_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_1_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_1_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_1_4))/4.0f/4.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_3_2_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_2_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_2_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_2_4))/4.0f/4.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_3_3_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_3_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_3_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_3_4))/4.0f/4.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_3_4_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_4_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_4_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_4_4))/4.0f/4.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_3_5_1)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_5_2)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_5_3)+getDataAsInt(SAVE_KEY.GRADE_STAGE_3_5_4))/4.0f/4.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_3_6_1                                                                                                                              ))/4.0f/1.0f/7.0f;
			_stage_grade += (getDataAsInt(SAVE_KEY.GRADE_STAGE_3_EX                                                                                                                              ))/4.0f/1.0f/7.0f;
			_got_count = getDataAsInt( SAVE_KEY.HAVE_WEAPON_3_02 );
			_got_count += getDataAsInt( SAVE_KEY.HAVE_WEAPON_3_03 );
			_got_count += getDataAsInt( SAVE_KEY.HAVE_WEAPON_3_04 );
			_got_count += getDataAsInt( SAVE_KEY.HAVE_WEAPON_3_05 );
			_weapon_grade = (float)_got_count / 4f;
			break;
		}
		// Adding 0.5 before the int cast rounds to the nearest whole number instead of cutting off
		// the fraction. Every stage at GOLD with two weapons gives about 1 * 70 + 0.5 * 30 + 0.5 =
		// 85.5, cast to 85; one GOLD stage and nothing else gives about 10 + 0.5 = 10.5, cast to
		// 10.
		_grade = _stage_grade * 70.0f + _weapon_grade * 30.0f + 0.5f;
		return (int)_grade;
	}
	
	/* 所持武器数の取得 */
	public int getWeaponCount() {
		// Counts owned weapons 01 to 05 for all three players, 15 flags in all, by adding their
		// stored values; slots 06 to 20 are not counted. Right after formatData the result is 3,
		// one starting weapon per player.
		int _cnt = 0;
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_1_01 );
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_1_02 );
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_1_03 );
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_1_04 );
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_1_05 );
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_2_01 );
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_2_02 );
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_2_03 );
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_2_04 );
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_2_05 );
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_3_01 );
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_3_02 );
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_3_03 );
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_3_04 );
		_cnt += getDataAsInt( SAVE_KEY.HAVE_WEAPON_3_05 );
		return _cnt;
	}
	#endregion
	
	#region FORMAT_DATA_METHOD
	/// <summary>
	/// Resets the save values to their starting state and writes the file. It fetches the shared
	/// instance through getInstance, which first loads any existing file, then overwrites each key
	/// listed below with setData, so a value under a name not listed here, such as NULL, keeps what
	/// the file held; Save runs last.
	/// </summary>
	public static void formatData() {
		SaveDataManager _ins = SaveDataManager.getInstance();
		_ins.setData( SAVE_KEY.PLAY_TIME_AMOUNT, "0" );
		_ins.setData( SAVE_KEY.COIN_1, "0" );
		// Each player starts with 3 MESHI and 1 SAKE against a maximum of 3 each; coins, play time
		// and the review flag start at 0, while sound and vibration start at 1.
		_ins.setData( SAVE_KEY.MESHI_1, "3" );
		_ins.setData( SAVE_KEY.SAKE_1, "1" );
		_ins.setData( SAVE_KEY.COIN_2, "0" );
		_ins.setData( SAVE_KEY.MESHI_2, "3" );
		_ins.setData( SAVE_KEY.SAKE_2, "1" );
		_ins.setData( SAVE_KEY.COIN_3, "0" );
		_ins.setData( SAVE_KEY.MESHI_3, "3" );
		_ins.setData( SAVE_KEY.SAKE_3, "1" );
		_ins.setData( SAVE_KEY.MAX_MESHI_1, "3" );
		_ins.setData( SAVE_KEY.MAX_SAKE_1, "3" );
		_ins.setData( SAVE_KEY.MAX_MESHI_2, "3" );
		_ins.setData( SAVE_KEY.MAX_SAKE_2, "3" );
		_ins.setData( SAVE_KEY.MAX_MESHI_3, "3" );
		_ins.setData( SAVE_KEY.MAX_SAKE_3, "3" );
		_ins.setData( SAVE_KEY.DONT_DISPLAY_REVIEW, "0" );
		_ins.setData( SAVE_KEY.DISPLAY_TUTORIAL, "0" );
		_ins.setData( SAVE_KEY.USE_SOUND, "1" );
		_ins.setData( SAVE_KEY.USE_VIBRATION, "1" );
		_ins.setData( SAVE_KEY.GRAPHIC_QUALITY, "0" );
		_ins.setData( SAVE_KEY.LANGUAGE, "0" );
		
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_1_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_1_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_1_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_1_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_2_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_2_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_2_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_2_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_3_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_3_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_3_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_3_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_4_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_4_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_4_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_4_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_5_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_5_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_5_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_5_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_6_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_1_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_1_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_1_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_1_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_2_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_2_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_2_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_2_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_3_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_3_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_3_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_3_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_4_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_4_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_4_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_4_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_5_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_5_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_5_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_5_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_2_6_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_1_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_1_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_1_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_1_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_2_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_2_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_2_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_2_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_3_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_3_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_3_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_3_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_4_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_4_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_4_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_4_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_5_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_5_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_5_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_5_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_3_6_1, "0" );
		
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_1_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_1_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_1_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_1_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_2_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_2_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_2_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_2_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_3_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_3_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_3_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_3_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_4_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_4_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_4_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_4_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_5_1, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_5_2, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_5_3, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_5_4, "0" );
		_ins.setData( SAVE_KEY.IS_CLEAR_STAGE_1_6_1, "0" );
		
		// Best scores, including each EX stage and the total, start at 0, which getData and
		// culcScoreAmount treat the same as a missing value.
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_1_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_1_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_1_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_1_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_2_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_2_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_2_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_2_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_3_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_3_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_3_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_3_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_4_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_4_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_4_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_4_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_5_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_5_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_5_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_5_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_6_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_1_EX, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_1_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_1_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_1_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_1_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_2_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_2_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_2_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_2_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_3_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_3_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_3_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_3_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_4_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_4_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_4_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_4_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_5_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_5_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_5_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_5_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_6_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_2_EX, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_1_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_1_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_1_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_1_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_2_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_2_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_2_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_2_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_3_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_3_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_3_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_3_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_4_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_4_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_4_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_4_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_5_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_5_2, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_5_3, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_5_4, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_6_1, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_STAGE_3_EX, "0" );
		_ins.setData( SAVE_KEY.BEST_SCORE_AMOUNT, "0");

// グレード
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_1_1, "0" );
		// Grades start at 0, below NORMAL (1), so getTotalGrade counts an ungraded stage as
		// nothing.
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_1_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_1_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_1_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_2_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_2_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_2_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_2_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_3_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_3_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_3_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_3_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_4_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_4_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_4_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_4_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_5_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_5_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_5_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_5_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_6_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_1_EX, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_1_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_1_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_1_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_1_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_2_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_2_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_2_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_2_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_3_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_3_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_3_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_3_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_4_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_4_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_4_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_4_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_5_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_5_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_5_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_5_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_6_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_2_EX, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_1_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_1_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_1_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_1_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_2_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_2_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_2_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_2_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_3_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_3_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_3_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_3_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_4_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_4_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_4_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_4_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_5_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_5_2, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_5_3, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_5_4, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_6_1, "0" );
		_ins.setData( SAVE_KEY.GRADE_STAGE_3_EX, "0" );

// 武器
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_01, "1" );
		// Weapon 01 of each player starts open and owned, and every other slot starts closed and
		// not owned.
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_02, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_03, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_04, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_05, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_06, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_07, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_08, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_09, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_10, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_11, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_12, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_13, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_14, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_15, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_16, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_17, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_18, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_19, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_1_20, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_01, "1" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_02, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_03, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_04, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_05, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_06, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_07, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_08, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_09, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_10, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_11, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_12, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_13, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_14, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_15, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_16, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_17, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_18, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_19, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_2_20, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_01, "1" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_02, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_03, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_04, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_05, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_06, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_07, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_08, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_09, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_10, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_11, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_12, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_13, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_14, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_15, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_16, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_17, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_18, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_19, "0" );
		_ins.setData( SAVE_KEY.IS_OPEN_WEAPON_3_20, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_01, "1" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_02, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_03, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_04, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_05, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_06, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_07, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_08, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_09, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_10, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_11, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_12, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_13, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_14, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_15, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_16, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_17, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_18, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_19, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_1_20, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_01, "1" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_02, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_03, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_04, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_05, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_06, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_07, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_08, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_09, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_10, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_11, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_12, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_13, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_14, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_15, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_16, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_17, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_18, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_19, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_2_20, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_01, "1" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_02, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_03, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_04, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_05, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_06, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_07, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_08, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_09, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_10, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_11, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_12, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_13, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_14, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_15, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_16, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_17, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_18, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_19, "0" );
		_ins.setData( SAVE_KEY.HAVE_WEAPON_3_20, "0" );
		_ins.setData( SAVE_KEY.USE_WEAPON_PLAYER_1, "1" );
		_ins.setData( SAVE_KEY.USE_WEAPON_PLAYER_2, "1" );
		_ins.setData( SAVE_KEY.USE_WEAPON_PLAYER_3, "1" );
		_ins.setData( SAVE_KEY.HAVE_MAGNET_1, "0" );
		_ins.setData( SAVE_KEY.HAVE_MAGNET_2, "0" );
		_ins.setData( SAVE_KEY.HAVE_MAGNET_3, "0" );
		
		_ins.setData( SAVE_KEY.COIN_AMOUNT, "0");
		_ins.setData( SAVE_KEY.DESTROY_AMOUNT, "0");
		_ins.setData( SAVE_KEY.EAT_COUNT, "0");
		_ins.setData( SAVE_KEY.DRINK_COUNT, "0");
		
		_ins.setData( SAVE_KEY.DIFFICULTY, "1");
		_ins.setData( SAVE_KEY.IS_WATCH_CREDIT, "0");
		
		_ins.setData( SAVE_KEY.CONSUMABLE_COIN_01, "0" );
		_ins.setData( SAVE_KEY.CONSUMABLE_COIN_02, "0" );
		_ins.setData( SAVE_KEY.CONSUMABLE_COIN_03, "0" );
		
		// Writes the reset table at once, so the file on disk holds the defaults even if no later
		// Save happens.
		_ins.Save();
	}
	#endregion
}
