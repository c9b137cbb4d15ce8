/*
 * Runs one battle scene: it spawns the selected character with the weapon stored in the save data
 * and loads that character's coins and item stock. A per-frame state machine then moves through
 * setup, play, result and scene change while keeping the HUD in step with the player and boss:
 * HP/MP bars, the banded boss bars, the virtual stick and the chain counter. Other components call
 * in through public methods such as addCoin, decrementEnemyCount, setChain and the button
 * forwarders. These update shared counters that saveResult later writes to SaveDataManager,
 * GameResult, leaderboards and achievements. init must get through to MAIN_GAME before mainGame or
 * updateGUI run, because both use Player, StageMgr and the base bar widths it sets.
 */
using UnityEngine;

/// <summary>
/// ゲーム管理
/// </summary>
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// ゲームの状態
	/// </summary>
	public enum STATE
	{
		/// <summary>
		/// Update dispatches on these values, and PAUSE has no branch there, so nothing in the
		/// switch runs while paused. changeState is the normal way to set them because it also
		/// stamps StateChangeTime, which result() times against.
		/// </summary>
		INIT = 0,
		MAIN_GAME,
		PAUSE,
		RESULT,
		FINISH,
	}

	//
	// Private
	//

	// セーブデータ
	private SaveDataManager Save = null;
	// シーン管理
	private SceneManager SceneMgr = null;
	// ゲーム状態
	public STATE State;
	// プレイヤー
	private PlayerController Player = null;
	// プレイヤー1
	public GameObject[] Player1;
	// プレイヤー2
	public GameObject[] Player2;
	// プレイヤー3
	public GameObject[] Player3;
	// ゲーム用カメラ
	public Camera CameraMainGUI;
	// ボタン左押下時背景パネル
	public UIPanel PanelButtonLeft;
	// ボタン右押下時背景パネル
	public UIPanel PanelButtonRight;
	// ボタン右押下時背景パネル
	public UIPanel PanelButtonRightAlt;
	// GUI左上パネル
	public UIPanel PanelTopLeft;
	// GUI右上パネル
	public UIPanel PanelTopRight;
	// ジョイスティック
	public UITexture TextureJoyStick;
	// ジョイスティック針
	public UITexture TextureJoyStickPointer;
	// 敵針
	public UITexture TextureEnemyPointer;
	// HP画像
	public UITexture TextureHP;
	// HPラベル
	public UILabel LabelHP;
	// 最大HP時サイズ
	private int BaseHPSize;
	// MP画像
	public UITexture TextureMP;
	// MPラベル
	public UILabel LabelMP;
	// 最大MP時サイズ
	private int BaseMPSize;
	// 所持金ラベル
	public UILabel LabelCoin;
	// 倒した数パネル
	public UIPanel PanelEnemyCount;
	// 倒した数ラベル
	public UILabel LabelCount;
	// chain
	public GameObject ChainObj;
	// chain
	public UILabel LabelChainCount;
	// chain
	public UILabel LabelChainMessage;
	// クリティカル
	public GameObject CriticalObj;
	// ボスHP
	public GameObject BossParam;
	// ボスHP
	public UITexture TextureBossHP;
	// ボスHP最大時サイズ
	private int BaseBossHPSize;
	// ボスHPスライド
	public UITexture TextureBossHPSub;
	// ボスHPスライド最大時サイズ
	private int BaseBossHPSubSize;
	// 一時停止GUI
	public UIRoot GUIPause;
	// バフ肉ラベル
	public UILabel LabelMeshi;
	// バフ肉ラベル
	public UILabel LabelMeshiAlt;
	// バフ肉所持数
	private int CountMeshi;
	// バフ酒ラベル
	public UILabel LabelSake;
	// バフ酒ラベル
	public UILabel LabelSakeAlt;
	// バフ酒所持数
	private int CountSake;
	// 一時停止用テクスチャ
	public UITexture TexturePause;
	// 勝利メッセージ
	public UILabel LabelWinMessage;
	// 敗北メッセージ
	public UILabel LabelLoseMessage;
	// EXメッセージ
	public UILabel LabelExMessage;
	// 時世用テクスチャ
	public GameObject Jisei;
	// 時世用
	public UILabel LabelJiseiMessage1;
	// 時世用
	public UILabel LabelJiseiMessage2;
	// 時世用
	public UILabel LabelJiseiMessage3;
	// カメラの到着地点
	public Vector3 CameraArrivalPosition;
	// ゲーム開始時のカメラの高さ
	public float CameraDeathTimeHeight;
	// 時世データ
	public JiseiAsset TargetJisei;
	// 金貨アイテム
	public GameObject ItemCoinGold;
	// 銀貨アイテム
	public GameObject ItemCoinSilver;
	// 銅貨アイテム
	public GameObject ItemCoinBronze;
	// 飯アイテム
	public GameObject ItemFood;
	// 酒アイテム
	public GameObject ItemSake;
	// 時間
	private float CurrentTime;
	// UIが消えるまでの時間
	private float UIRemoveTime;
	// ステージ名
	public string StageName;
	// ステージ情報
	public GameStageInfo GameStageInfo;
	// ステージ管理
	private StageManager StageMgr;
	// 敵を倒した数
	private int DestroyEnemyCount;
	// ジョイスティックの初期位置
	private Vector2 JoyStickDefaultPosition;
	// チャレンジモードだけ所持金
	private int Coin;
	// 取得金額
	private int GetCoin;
	// コンボ
	private int ChainCount;
	// 最大コンボ数
	private int MaxChainCount;
	// 最後にコンボした時間
	private float LastChainTime;
	// Stateの変化時間
	private float StateChangeTime;
	// ボスのオブジェ
	private NPCController Boss;
	// ボスステージかどうか
	private bool IsBossStage;
	// 前のフレームのボスの体力
	private int PrevBossHPSize;
	// 前のフレームのボスの固定体力
	private int PrevBossHPSubSize;
	// ボスの魂の体力割合
	private int TargetBossHPSize;
	// 前のフレームのボスの魂の体力割合
	private int PrevTargetBossHPSize;
	// ボスの体力帯ごとのサイズ上限
	public float BossHPBannerSize = 100.0f;
	// HPバーの増減スピード
	public float HPBarChangeSpeed = 10.0f;
	// バーチャルパッドのサイズ
	public float VirtualPadSize = 40.0f;
	// 起動時スタートボタンが押されているかどうか
	private bool IsPressStartButtonLastFrame;
	// 起動時L1ボタンが押されているかどうか
	private bool IsPressL1ButtonLastFrame;
	// 起動時R1ボタンが押されているかどうか
	private bool IsPressR1ButtonLastFrame;
	// アイテム使用SE
	public AudioClip SoundUseItem;
	// キャメラ
	private GameCameraController GameCamera;
	// 開始時キャラがムービーで移動するかどうかのフラグ
	private bool IsStartUpCameraDone;
	// アニメーションの再生フラグ
	private bool IsTweenDone;
	// アニメーションの再生フラグ（Reverse）
	private bool IsTweenDoneReverse;
	// 一試合で使ったお肉の数
	private int UseMeshiCount;
	// 一試合で使った酒の数
	private int UseSakeCount;
	// エピローグストーリーを再生するかどうか
	private bool IsPlayAfterBattleStory;
	// 余韻演出用
	public GameObject ObjBlind;

	//
	// Impliment
	//

	/// <summary>
	/// 初期処理
	/// </summary>
	void Start ()
	{
		// The save manager and scene manager are fetched before changeState and init because init
		// reads the selected character, weapon and stage ids through them.
		Save = SaveDataManager.getInstance ();
		SceneMgr = GameObject.FindGameObjectWithTag ("SceneManager").GetComponent<SceneManager> ();
		changeState (STATE.INIT);

		// プレイ前プリロードでGUIが映るのを防止する
		foreach(UITweener tweenTemp in CameraMainGUI.GetComponentsInChildren<UITweener>())
		{
			// Tweens under the GUI camera stay disabled until mainGame re-enables them when the
			// opening camera move ends, so the HUD does not animate in during preloading.
			tweenTemp.enabled = false;
		}
		// The first call normally only spawns the player and returns with State still INIT; the
		// rest of setup runs when Update calls init again on a later frame.
		init ();
	}

	/// <summary>
	/// 毎フレーム更新
	/// </summary>
	void Update ()
	{
		// 状態に応じて処理を分岐
		switch(State) {
		// Repeated every frame until init gets past its loading and spawn checks and switches to
		// MAIN_GAME.
		case STATE.INIT:
			init ();
			break;
		case STATE.MAIN_GAME:
			// mainGame runs before updateGUI, so on the frame a win or loss is detected the state
			// is already RESULT but the HUD is still refreshed once more.
			mainGame ();
			updateGUI ();
			break;
		case STATE.RESULT:
			result ();
			break;
		case STATE.FINISH:
			finish ();
			break;
		}

		// スタートボタンが押されている時
		if (Application.isEditor == false && Input.GetButton ("ButtonStart")) {
			// 短押し判定（スタート）
			if (IsPressStartButtonLastFrame == false) {
				// Edge detection: setPause runs only on the frame the Start button goes down, not
				// on every frame it is held, and the check is skipped entirely in the editor.
				setPause();
			}
			IsPressStartButtonLastFrame = true;
		}
		else {
			IsPressStartButtonLastFrame = false;
		}

		// L1ボタンが押されている時
		if (Input.GetButton ("ButtonL1")) {
			// The L1 and R1 flags are stored after the state switch, so mainGame sees last frame's
			// value and fires useSake/useMeshi only on the first frame of a press.
			IsPressL1ButtonLastFrame = true;
		}
		else {
			IsPressL1ButtonLastFrame = false;
		}

		// R1ボタンが押されている時
		if (Input.GetButton ("ButtonR1")) {
			IsPressR1ButtonLastFrame = true;
		}
		else {
			IsPressR1ButtonLastFrame = false;
		}

		// Time.deltaTime is scaled by Time.timeScale, so in slow motion CurrentTime runs slower
		// than real time; every timer here (chain timeout, UI hide delay, result delays, saved
		// play time) uses this clock.
		CurrentTime += Time.deltaTime;
	}

	/// <summary>
	/// 状態の変更（時間取得ように．setterとは違うので注意）
	/// </summary>
	/// <param name="state">State.</param>
	public void changeState(STATE state){
		// StateChangeTime records the CurrentTime of the switch; result() measures its message and
		// linger durations from it.
		State = state;
		StateChangeTime = CurrentTime;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void init ()
	{
		// ロード中は初期化しない
		if (Application.isLoadingLevel){
			// Returning leaves State at INIT, so Update retries on the next frame.
			return;
		}

		// プレイヤー
		if (Player == null) {
			// オブジェ生成
			GameObject obj = null;
			//プレイヤー番号によって武器を分岐したい
			switch (SceneMgr.getPlayer ()) {
			// The character's saved weapon value 1–5 selects prefab index 0–4 from that
			// character's array; any other value leaves obj null.
			case SceneManager.PLAYER.PLAYER1:
				switch (Save.getDataAsInt (SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_1)) {
				case 1: // EAGLE
					obj = Instantiate (Player1 [0]) as GameObject;
					break;
				case 2: // HAYABUSA
					obj = Instantiate (Player1 [1]) as GameObject;
					break;
				case 3: // RUKOU
					obj = Instantiate (Player1 [2]) as GameObject;
					break;
				case 4: // TOKAGE
					obj = Instantiate (Player1 [3]) as GameObject;
					break;
				case 5: // BEE
					obj = Instantiate (Player1 [4]) as GameObject;
					break;
				}
				break;
			case SceneManager.PLAYER.PLAYER2:
				switch (Save.getDataAsInt (SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_2)) {
				case 1: // EAGLE
					obj = Instantiate (Player2 [0]) as GameObject;
					break;
				case 2: // HAYABUSA
					obj = Instantiate (Player2 [1]) as GameObject;
					break;
				case 3: // RUKOU
					obj = Instantiate (Player2 [2]) as GameObject;
					break;
				case 4: // TOKAGE
					obj = Instantiate (Player2 [3]) as GameObject;
					break;
				case 5: // BEE
					obj = Instantiate (Player2 [4]) as GameObject;
					break;
				}
				break;
			case SceneManager.PLAYER.PLAYER3:
				switch (Save.getDataAsInt (SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_3)) {
				case 1: // EAGLE
					obj = Instantiate (Player3 [0]) as GameObject;
					break;
				case 2: // HAYABUSA
					obj = Instantiate (Player3 [1]) as GameObject;
					break;
				case 3: // RUKOU
					obj = Instantiate (Player3 [2]) as GameObject;
					break;
				case 4: // TOKAGE
					obj = Instantiate (Player3 [3]) as GameObject;
					break;
				case 5: // BEE
					obj = Instantiate (Player3 [4]) as GameObject;
					break;
				}
				break;
			}

			// プレイヤー取得
			Player = obj.GetComponent<PlayerController> ();
			// Returns right after spawning without leaving INIT; the remaining setup runs on a
			// later Update call, which takes the else branch because Player is no longer null.
			return;
		} else {
			// セーブデータ読み込み
			Save.LoadForce ();

			// 時間初期化
			CurrentTime = 0.0f;


			// 選択したプレイヤーに応じて取得するリソースを変える
			switch (SceneMgr.getPlayer ()) {
			// Coins, meat and sake stock are kept per character; saveResult writes the same keys
			// back after a win or EX stage.
			case SceneManager.PLAYER.PLAYER1:
				CountMeshi = Save.getDataAsInt (SaveDataManager.SAVE_KEY.MESHI_1);
				CountSake = Save.getDataAsInt (SaveDataManager.SAVE_KEY.SAKE_1);
				Coin = Save.getDataAsInt (SaveDataManager.SAVE_KEY.COIN_1);
				break;
			case SceneManager.PLAYER.PLAYER2:
				CountMeshi = Save.getDataAsInt (SaveDataManager.SAVE_KEY.MESHI_2);
				CountSake = Save.getDataAsInt (SaveDataManager.SAVE_KEY.SAKE_2);
				Coin = Save.getDataAsInt (SaveDataManager.SAVE_KEY.COIN_2);
				break;
			case SceneManager.PLAYER.PLAYER3:
				CountMeshi = Save.getDataAsInt (SaveDataManager.SAVE_KEY.MESHI_3);
				CountSake = Save.getDataAsInt (SaveDataManager.SAVE_KEY.SAKE_3);
				Coin = Save.getDataAsInt (SaveDataManager.SAVE_KEY.COIN_3);
				break;
			}
		}

		// ステージマネージャー
		StageMgr = GameObject.FindGameObjectWithTag ("Stage").GetComponent<StageManager> ();

		// ジョイスティック
		JoyStickDefaultPosition = TextureJoyStick.transform.localPosition;

		// ボス
		IsBossStage = false;
		// Only the first enemy flagged IsBoss is kept. If none is found, Boss stays null and
		// IsBossStage false, which hides the boss bars and, outside EX stages, shows the
		// remaining-enemy counter.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Enemy")) {
			print (go.name);
			NPCController enemy = go.GetComponent<NPCController>();
			if (enemy.IsBoss) {
				Boss = enemy;
				IsBossStage = true;
				break;
			}
		}

		// 現在のサイズを保持
		BaseHPSize = TextureHP.width;
		// The widths the bars have in the scene are taken as full-value widths; updateGUI scales
		// current HP/MP against them, so this must run before the bars are first shrunk.
		BaseMPSize = TextureMP.width;
		// Boss bar widths are captured only when a boss exists; without one, updateGUI keeps both
		// boss textures disabled.
		if (Boss != null) {
			BossParam.SetActive (true);
			BaseBossHPSize = TextureBossHP.width;
			BaseBossHPSubSize = TextureBossHPSub.width;
			// Starting every previous and target boss width at full width makes the first
			// updateGUI pass treat the bar as full instead of starting with a drain.
			PrevBossHPSize = BaseBossHPSize;
			PrevBossHPSubSize = BaseBossHPSubSize;
			TargetBossHPSize = BaseBossHPSize;
			PrevTargetBossHPSize = BaseBossHPSize;

			// Boss fights and EX stages hide the kill counter; only normal stages show remaining
			// enemies.
			PanelEnemyCount.gameObject.SetActive (false);
		}
		else if (StageMgr.IsExStage) {
			BossParam.SetActive (false);
			PanelEnemyCount.gameObject.SetActive (false);
		}
		else {
			BossParam.SetActive (false);
			PanelEnemyCount.gameObject.SetActive (true);
		}

		// 一時停止GUI非表示
		GUIPause.gameObject.SetActive (false);

		// カメラ
		GameCamera = Camera.main.GetComponent<GameCameraController> ();
		// The camera starts aimed at CameraArrivalPosition with tilting stopped, and mainGame
		// drives tilt and height during the opening move. LookHeight is 2 plus half the target's
		// height, so y = 6 gives 5.
		GameCamera.LookPosition = CameraArrivalPosition;
		GameCamera.CameraTiltSpeed = 0.0f;
		GameCamera.LookHeight = 2.0f + GameCamera.LookPosition.y / 2.0f;

		// カメラムービー初期化
		IsStartUpCameraDone = false;

		// GUI非表示
		CameraMainGUI.gameObject.SetActive (false);

		// TweenAnimation
		IsTweenDone = false;
		// These two flags make the forward and backward HUD tween plays happen only once per
		// battle.
		IsTweenDoneReverse = false;

		// ランダムに時世を取得
		JiseiData data = TargetJisei.Data[Random.Range(0, TargetJisei.Data.Length)];
		// One entry is picked at random; integer Random.Range excludes the upper bound, so any
		// index from 0 to Length-1 can be chosen.
		LabelJiseiMessage1.text = data.Message1;
		LabelJiseiMessage2.text = data.Message2;
		LabelJiseiMessage3.text = data.Message3;

		// 所持金取得額初期化
		GetCoin = 0;
		// 食べた数初期化
		UseMeshiCount = 0;
		// ChainCount is set to -1 just below so that the first hit only arms the chain, with
		// setChain moving it to 0.
		UseSakeCount = 0;

		// コンボ初期化
		ChainCount = -1;
		// 最大コンボ数初期化
		MaxChainCount = 0;

		// リザルトパラメータ初期化
		GameResult.StageId = SceneMgr.getStageId ();
		GameResult.SubStageId = SceneMgr.getSubStageId ();
		GameResult.PlayTime = 0.0f;
		GameResult.Score = 0;
		GameResult.Coin = 0;
		GameResult.DestroyCount = 0;
		GameResult.OptionalBonusId1 = -1;
		GameResult.OptionalBonusId2 = -1;
		GameResult.OptionalBonusId3 = -1;
		GameResult.OptionalBonusId4 = -1;
		GameResult.OptionalBonusId5 = -1;

		// プレイヤー毎に以前のベストスコアを取得
		switch (SceneMgr.getPlayer ()) {
		case SceneManager.PLAYER.PLAYER1:
			// The previous best is captured before saveResult may overwrite the same key with a
			// higher score.
			GameResult.PrevBestScore = Save.getDataAsInt (Save.getKeyBestScoreStage (1, SceneMgr.getStageId (), SceneMgr.getSubStageId ()));
			break;
		case SceneManager.PLAYER.PLAYER2:
			GameResult.PrevBestScore = Save.getDataAsInt (Save.getKeyBestScoreStage (2, SceneMgr.getStageId (), SceneMgr.getSubStageId ()));
			break;
		case SceneManager.PLAYER.PLAYER3:
			GameResult.PrevBestScore = Save.getDataAsInt (Save.getKeyBestScoreStage (3, SceneMgr.getStageId (), SceneMgr.getSubStageId ()));
			break;
		}

		// サウンド確認
		SceneMgr.checkSound();

		// 状態更新
		changeState (STATE.MAIN_GAME);
	}

	/// <summary>
	/// メインゲームの処理
	/// </summary>
	public void mainGame ()
	{
		// 視点変更ボタンが押された時
		if (Input.GetButton ("Button04")) {
			// Uses GetButton, so changeLookPosition is called on every frame the button is held,
			// not once per press.
			Camera.main.GetComponent<GameCameraController> ().changeLookPosition ();
		}

		// 肉バフボタンが押された時
		if (Input.GetButton ("ButtonR1") && IsPressR1ButtonLastFrame == false) {
			// Requires R1 down now and not down last frame; IsPressR1ButtonLastFrame is only
			// updated after this, in Update.
			useMeshi();
		}
		// 酒バフボタンが押された時
		if (Input.GetButton ("ButtonL1") && IsPressL1ButtonLastFrame == false) {
			useSake();
		}

		// chain中で時間が経っていた時
		if (ChainObj.activeSelf && CurrentTime > LastChainTime + 3.0f) {
			// The chain ends 3 seconds of CurrentTime after the last setChain call.
			unsetChain();
		}

		// 全滅チェック
		if (StageMgr.IsExStage == false && StageMgr.EnemyCount - DestroyEnemyCount == 0 
			|| (Boss != null && Boss.gameObject.layer == LayerMask.NameToLayer("Dead"))
			|| Player.HP <= 0.0f) {
			// The fight ends in any of three cases: in a non-EX stage, kills reach the stage's
			// enemy count; the boss is on the Dead layer; or player HP is 0 or less. && binds
			// tighter than ||, so the EX check guards only the kill test. saveResult runs once
			// because the state leaves MAIN_GAME at once.
			saveResult();
			changeState(STATE.RESULT);
		}

		// ゲーム開始のムービー
		if (SceneMgr.isTransitionDone () == true) {
			// Opening move: while the camera is over 3 units from its target, tilt speed is 15
			// divided by the distance, and look height is half the distance but at least 2. At
			// distance 10 that gives speed 1.5 and height 5. Once within 3 units,
			// IsStartUpCameraDone keeps the else branch chosen from then on.
			if (GameCamera.getDistanceBetweenTarget() > 3.0f && IsStartUpCameraDone == false) {
				GameCamera.CameraTiltSpeed = 15.0f / GameCamera.getDistanceBetweenTarget(); 
				GameCamera.LookHeight = Mathf.Max( 2.0f ,  GameCamera.getDistanceBetweenTarget() / 2.0f);
				CameraMainGUI.gameObject.SetActive(false);
			}
			else {
				GameCamera.CameraTiltSpeed = 10.0f;
				GameCamera.LookHeight = 2.0f;
				IsStartUpCameraDone = true;

				// やっと、UIをつける
				CameraMainGUI.gameObject.SetActive(true);
				// The HUD tweens are reset and played forward only once, the first time the camera
				// settles.
				if (IsTweenDone == false) {
					foreach(UITweener tweenTemp in CameraMainGUI.GetComponentsInChildren<UITweener>())
					{
						tweenTemp.enabled = true;
						tweenTemp.ResetToBeginning();
						tweenTemp.PlayForward();
					}
					IsTweenDone = true;
				}
			}
		}
	}

	/// <summary>
	/// 結果表示の処理
	/// </summary>
	public void result ()
	{
		// Both delays are in CurrentTime units times timeScale. On a win timeScale is 0.2, so the
		// message shows until 10/3 × 0.2 ≈ 0.67 has passed and FINISH follows at 2. Since
		// CurrentTime itself runs at 0.2 speed, those are about 3.3 and 10 real seconds.
		float dileTime = 10.0f;
		// 勝利時
		if (Player.IsArrive()) {
			// 時を止める
			Time.timeScale = 0.2f;
			dileTime = 10.0f;
			// 勝利メッセージをしばらく表示
			if (CurrentTime < StateChangeTime + dileTime/3.0f * Time.timeScale){
				LabelWinMessage.gameObject.SetActive(true);
			} 
			else {
				LabelWinMessage.gameObject.SetActive(false);
			}

		} else if (StageMgr.IsExStage) {
			// 時を止める
			Time.timeScale = 0.2f;
			// EX stages not won through IsArrive use the same slow motion and timing but show the
			// EX message.
			dileTime = 10.0f;
			// 勝利メッセージをしばらく表示
			if (CurrentTime < StateChangeTime + dileTime/3.0f * Time.timeScale){
				LabelExMessage.gameObject.SetActive(true);
			} 
			else {
				LabelExMessage.gameObject.SetActive(false);
			}
		}
		// 敗北時
		else {
			// timeScale is not set on this path, so the linger below is 10 times whatever
			// timeScale is in effect.
			Jisei.gameObject.SetActive(true);
			LabelLoseMessage.gameObject.SetActive(true);
		}

		// 一定期間の余韻
		if (CurrentTime > StateChangeTime + dileTime * Time.timeScale) {
			changeState(STATE.FINISH);
		}

		// キャラクターがやられた後カメラを上昇
		if (Player.getAnimatorState().CompareTo("GameOver") == 0) {
			// While the player's animator reports GameOver, the camera rises 30 units per second
			// of scaled time.
			GameCamera.LookHeight += Time.deltaTime * 30;
		}

		// アニメーションを再生
		if (IsTweenDoneReverse == false) {
			// Plays the HUD tweens backward once to take the HUD off screen.
			foreach(UITweener tweenTemp in CameraMainGUI.GetComponentsInChildren<UITweener>())
			{
				tweenTemp.enabled = true;
				tweenTemp.PlayReverse();
			}
			IsTweenDoneReverse = true;
		}

		// プレイヤー
		Player.State = PlayerController.STATE.RESULT;
	}

	/// <summary>
	/// 結果後の余韻
	/// </summary>
	public void finish ()
	{
		// 時間を元に戻す
		Time.timeScale = 1;

		// 勝利時かEXクリア時
		if (Player.HP > 0.0f) {
			// ストーリーを再生したい時はこちら（一度決めたらコントローラーをHandlerに渡して）
			if (IsPlayAfterBattleStory) {
				// Time.timeScale is restored first so the next scene does not keep slow motion. HP
				// above 0 counts as a win, and IsPlayAfterBattleStory was set by saveResult on a
				// first clear when StageMgr holds a story for this character.
				SceneMgr.changeScene (SceneManager.SCENE.STORY_AFTER_BATTLE, true);
			}
			// リザルト&選択画面に遷移する場合
			else {
				SceneMgr.changeScene (SceneManager.SCENE.GAME_RESULT, true);
			}
		}
		// EXステージ失敗時
		else if (StageMgr.IsExStage) {
			// リザルト&選択画面に遷移する場合
			SceneMgr.changeScene (SceneManager.SCENE.GAME_RESULT, true);
		}
		// 通常ステージ失敗時
		else {
			// ステージ選択
			SceneMgr.changeScene (SceneManager.SCENE.STAGE_SELECT, true);
		}
	}

	/// <summary>
	/// 一時停止
	/// </summary>
	public void setPause(){
		// Toggles between MAIN_GAME and PAUSE; in any other state the call does nothing. State is
		// set directly rather than through changeState, so StateChangeTime is not touched.
		if (State == STATE.MAIN_GAME) {
			State = STATE.PAUSE;

			// Stage music drops to 0.3 while paused and returns to full volume on resume.
			StageMgr.audio.volume = 0.3f;

			Player.pause();
			// Every object tagged Enemy is expected to carry an NPCController, since the
			// GetComponent result is used directly.
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("Enemy")) {
				go.GetComponent<NPCController>().pause();
			}

			GUIPause.gameObject.SetActive(true);

			SceneMgr.checkSound();
		}
		else if (State == STATE.PAUSE) {
			State = STATE.MAIN_GAME;

			StageMgr.audio.volume = 1.0f;

			Player.unpause();
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("Enemy")) {
				go.GetComponent<NPCController>().unpause();
			}

			GUIPause.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 一時停止戻る
	/// </summary>
	public void setUnpause(){

		// Unlike setPause, this resumes whatever the current state is, without checking that the
		// game was paused.
		State = STATE.MAIN_GAME;
		
		StageMgr.audio.volume = 1.0f;
		
		Player.unpause();
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Enemy")) {
			go.GetComponent<NPCController>().unpause();
		}
		
		GUIPause.gameObject.SetActive(false);
	}

	/// <summary>
	/// 降参処理
	/// </summary>
	public void setGiveUp(){
		// Goes straight to stage select; no result is saved.
		SceneMgr.changeScene (SceneManager.SCENE.STAGE_SELECT, true);
	}

	/// <summary>
	/// リザルトデータをセーブ
	/// </summary>
	public void saveResult()
	{
		// Reloads the save before adding to it so the totals build on stored values. Play time is
		// added for every ending, win or loss, truncated to whole seconds.
		Save.LoadForce ();

		// 共通部分保存
		// プレイ時間
		Save.setData(SaveDataManager.SAVE_KEY.PLAY_TIME_AMOUNT , Save.getDataAsInt(SaveDataManager.SAVE_KEY.PLAY_TIME_AMOUNT) + (int)CurrentTime);

		// スコア計算
		int score = Player.culcFinalScore ();
		// optionChoiceCount is both the next free GameResult bonus slot and the number of bonuses
		// earned; each one later multiplies the score by 1.1.
		int optionChoiceCount = 0;

		// Everything up to the Save.Save call below is stored only on a win (IsArrive) or in an EX
		// stage: stock, clear flags, grades, best scores, totals and achievements. Otherwise only
		// play time is saved.
		if(Player.IsArrive () || StageMgr.IsExStage){
			// 無傷で勝利
			if(Player.getDamageCount() == 0){
				// ガードもしていなくてボスにも傷がつかないことが必要
				if(IsBossStage){
					// With no damage taken, boss stages record a different bonus id than normal
					// stages, but either counts as one bonus.
					setOptionBonus(GameResult.OPTIONAL_BONUS_ID.OPTIONAL_BONUS_ID_NO_GURD_BOSS_STAGE, optionChoiceCount);
				}
				else{
					setOptionBonus(GameResult.OPTIONAL_BONUS_ID.OPTIONAL_BONUS_ID_NO_DAMAGE, optionChoiceCount);
				}
				optionChoiceCount++;
			}

			// ガードしないで勝利
			if(Player.getGurdCount() == 0){
				setOptionBonus(GameResult.OPTIONAL_BONUS_ID.OPTIONAL_BONUS_ID_NO_GURD, optionChoiceCount);
				optionChoiceCount++;
			}

			// コンボが100以上
			if(MaxChainCount >= 100){
				setOptionBonus(GameResult.OPTIONAL_BONUS_ID.OPTIONAL_BONUS_ID_CHAIN_OVER_100, optionChoiceCount);
				optionChoiceCount++;
			}

			// クリア時間が1分未満
			if(CurrentTime < 60.0f && (StageMgr.IsExStage) == false){
				// The two time bonuses exclude each other: under 60 seconds (not in EX stages) or
				// over 600 seconds.
				setOptionBonus(GameResult.OPTIONAL_BONUS_ID.OPTIONAL_BONUS_ID_CLEAR_IN_60_SEC, optionChoiceCount);
				optionChoiceCount++;
			}else if(CurrentTime > 600.0f){
				setOptionBonus(GameResult.OPTIONAL_BONUS_ID.OPTIONAL_BONUS_ID_CLEAR_OVER_10_MIN, optionChoiceCount);
				optionChoiceCount++;
			}

			// 最初に敵に攻撃が当たった
			if(Player.isFirstAttack()){
				setOptionBonus(GameResult.OPTIONAL_BONUS_ID.OPTIONAL_BONUS_ID_FIRST_CONTACT, optionChoiceCount);
				optionChoiceCount++;
			}

			// 特殊技でフィニッシュ
			if(Player.isSpecialAtack()){
				if(IsBossStage){
					setOptionBonus(GameResult.OPTIONAL_BONUS_ID.OPTIONAL_BONUS_ID_DESTROY_BOSS_WITH_SPECIAL_FLASH, optionChoiceCount);
				}else{
					setOptionBonus(GameResult.OPTIONAL_BONUS_ID.OPTIONAL_BONUS_ID_FINISH_SPECIAL_SLASH, optionChoiceCount);
				}
				optionChoiceCount++;
			}

			// ボーナスがなかったらNO BONUS
			if(optionChoiceCount == 0){
				// NO_BONUS fills the first slot but does not raise optionChoiceCount, so it adds
				// no multiplier.
				setOptionBonus(GameResult.OPTIONAL_BONUS_ID.OPTIONAL_BONUS_ID_NO_BONUS, optionChoiceCount);
			}

			// ボーナス等を加味して最終的なスコアを算出
			for(int i = 0; i < optionChoiceCount; i++){
				// The score is multiplied by 1.1 once per bonus and truncated each time: 1000 with
				// three bonuses becomes 1100, 1210, then 1331. setOptionBonus has only five slots,
				// so a sixth bonus raises the score but is not listed.
				score = (int)(score * 1.1f);
			}

			// 主人公毎の情報
			// プレイヤー毎に以前のベストスコアを取得
			switch (SceneMgr.getPlayer ()) {
			case SceneManager.PLAYER.PLAYER1:
				// Carries the character's remaining coins, meat and sake over into the save.
				Save.setData(SaveDataManager.SAVE_KEY.COIN_1 , Coin);
				Save.setData(SaveDataManager.SAVE_KEY.MESHI_1 , CountMeshi);
				Save.setData(SaveDataManager.SAVE_KEY.SAKE_1 , CountSake);

				// ストーリーステージの場合
				if(SceneMgr.getStageId() > 0){
					// 初クリア、つまり初勝利ならストーリー再生を判断しに行く
					if(Save.getDataAsInt (Save.getKeyIsClearStage (1, SceneMgr.getStageId (), SceneMgr.getSubStageId ())) == 0){
						// Stage ids above 0 are story stages. The clear flag is written as "1" and
						// read back as an int, and only the first clear can set the after-battle
						// story flag and the pop-up id.
						Save.setData(Save.getKeyIsClearStage (1, SceneMgr.getStageId (), SceneMgr.getSubStageId ()), "1");

						// もし、主人公ごとのアフターストーリーが指定されているならばストーリー再生を判断する
						if(StageMgr.StoryAfterBattlePlayer01 != null){
							IsPlayAfterBattleStory = true;
						}
						else{
							IsPlayAfterBattleStory = false;
						}

						// Pop-up ids on a first clear: sub-stage 4 of stages 1–4 gives 1.
						// Sub-stage 4 of stage 5 gives 4 if both other characters have already
						// cleared it, else 3. Sub-stage 1 of stage 6 gives 5, 6 or 7 for the
						// first, second or third character.
						switch(SceneMgr.getStageId()){
						case 1:
						case 2:
						case 3:
						case 4:
							// ボスステージのとき->戦汰たちクリア
							if(SceneMgr.getSubStageId() == 4){
								GameResult.PopUpMessageId = 1;
							}
							break;
						case 5:
							// ボスステージのとき->闇の女王来襲クリア
							if(SceneMgr.getSubStageId() == 4){
								if(Save.getDataAsInt (Save.getKeyIsClearStage (2, SceneMgr.getStageId (), SceneMgr.getSubStageId ())) == 1 &&
								   Save.getDataAsInt (Save.getKeyIsClearStage (3, SceneMgr.getStageId (), SceneMgr.getSubStageId ())) == 1){
									GameResult.PopUpMessageId = 4;
								}
								else{
									GameResult.PopUpMessageId = 3;
								}
							}
							break;
						case 6:
							// ボスステージのとき->ついにやったよ戦汰マスター
							if(SceneMgr.getSubStageId() == 1){
								GameResult.PopUpMessageId = 5;
							}
							break;
						}
					}
					else{
						IsPlayAfterBattleStory = false;
					}

					// グレードはトライしていた方が上がったらセーブする
					SaveDataManager.SAVE_KEY key = Save.getKeyGradeStage(1, SceneMgr.getStageId(), SceneMgr.getSubStageId());
					// The grade is saved only when it beats the stored one, so a worse replay
					// keeps the better mark.
					int grade = getGrade();
					if(grade > Save.getDataAsInt(key)){
						Save.setData(key, grade);
					}
				}

				// スコアを更新したらセーブ
				SaveDataManager.SAVE_KEY scoreKey = Save.getKeyBestScoreStage (1, SceneMgr.getStageId (), SceneMgr.getSubStageId ());
				// The per-stage best only goes up. The character leaderboard then gets this
				// character's summed score from culcScoreAmount(1).
				if(score > Save.getDataAsInt(scoreKey)) {
					Save.setData(scoreKey, score);
				}

				// リーダーボードにサブミット
				SceneMgr.submitLeaderBoard("leaderboard_Player01", Save.culcScoreAmount(1));
				break;
			case SceneManager.PLAYER.PLAYER2:
				// Same flow as the first character with key index 2; the stage 5 pop-up checks
				// characters 1 and 3, and stage 6 gives id 6.
				Save.setData(SaveDataManager.SAVE_KEY.COIN_2 , Coin);
				Save.setData(SaveDataManager.SAVE_KEY.MESHI_2 , CountMeshi);
				Save.setData(SaveDataManager.SAVE_KEY.SAKE_2 , CountSake);

				// ストーリーステージの場合
				if(SceneMgr.getStageId() > 0){
					// 初クリア、つまり初勝利ならストーリー再生を判断しに行く
					if(Save.getDataAsInt (Save.getKeyIsClearStage (2, SceneMgr.getStageId (), SceneMgr.getSubStageId ())) == 0){
						Save.setData(Save.getKeyIsClearStage (2, SceneMgr.getStageId (), SceneMgr.getSubStageId ()), "1");

						// もし、主人公ごとのアフターストーリーが指定されているならばストーリー再生を判断する
						if(StageMgr.StoryAfterBattlePlayer02 != null){
							IsPlayAfterBattleStory = true;
						}
						else{
							IsPlayAfterBattleStory = false;
						}

						switch(SceneMgr.getStageId()){
						case 1:
						case 2:
						case 3:
						case 4:
							// ボスステージのとき->戦汰たちクリア
							if(SceneMgr.getSubStageId() == 4){
								GameResult.PopUpMessageId = 1;
							}
							break;
						case 5:
							// ボスステージのとき->闇の女王来襲クリア
							if(SceneMgr.getSubStageId() == 4){
								if(Save.getDataAsInt (Save.getKeyIsClearStage (1, SceneMgr.getStageId (), SceneMgr.getSubStageId ())) == 1 &&
								   Save.getDataAsInt (Save.getKeyIsClearStage (3, SceneMgr.getStageId (), SceneMgr.getSubStageId ())) == 1){
									GameResult.PopUpMessageId = 4;
								}
								else{
									GameResult.PopUpMessageId = 3;
								}
							}
							break;
						case 6:
							// ボスステージのとき->ついにやったよ戦汰マスター
							if(SceneMgr.getSubStageId() == 1){
								GameResult.PopUpMessageId = 6;
							}
							break;
						}
					}
					else{
						IsPlayAfterBattleStory = false;
					}

					// グレードはトライしていた方が上がったらセーブする
					SaveDataManager.SAVE_KEY key = Save.getKeyGradeStage(2, SceneMgr.getStageId(), SceneMgr.getSubStageId());
					int grade = getGrade();
					if(grade > Save.getDataAsInt(key)){
						Save.setData(key, grade);
					}
				}

				// スコアを更新したらセーブ
				SaveDataManager.SAVE_KEY scoreKey2 = Save.getKeyBestScoreStage (2, SceneMgr.getStageId (), SceneMgr.getSubStageId ());
				if(score > Save.getDataAsInt(scoreKey2)) {
					Save.setData(scoreKey2, score);
				}

				// リーダーボードにサブミット
				SceneMgr.submitLeaderBoard("leaderboard_Player02", Save.culcScoreAmount(2));
				break;
			case SceneManager.PLAYER.PLAYER3:
				// Same flow with key index 3; the stage 5 pop-up checks characters 1 and 2, and
				// stage 6 gives id 7.
				Save.setData(SaveDataManager.SAVE_KEY.COIN_3 , Coin);
				Save.setData(SaveDataManager.SAVE_KEY.MESHI_3 , CountMeshi);
				Save.setData(SaveDataManager.SAVE_KEY.SAKE_3 , CountSake);

				// ストーリーステージの場合
				if(SceneMgr.getStageId() > 0){
					// 初クリア、つまり初勝利ならストーリー再生を判断しに行く
					if(Save.getDataAsInt (Save.getKeyIsClearStage (3, SceneMgr.getStageId (), SceneMgr.getSubStageId ())) == 0){
						Save.setData(Save.getKeyIsClearStage (3, SceneMgr.getStageId (), SceneMgr.getSubStageId ()), "1");

						// もし、主人公ごとのアフターストーリーが指定されているならばストーリー再生を判断する
						if(StageMgr.StoryAfterBattlePlayer03 != null){
							IsPlayAfterBattleStory = true;
						}
						else{
							IsPlayAfterBattleStory = false;
						}

						switch(SceneMgr.getStageId()){
						case 1:
						case 2:
						case 3:
						case 4:
							// ボスステージのとき->戦汰たちクリア
							if(SceneMgr.getSubStageId() == 4){
								GameResult.PopUpMessageId = 1;
							}
							break;
						case 5:
							// ボスステージのとき->闇の女王来襲クリア
							if(SceneMgr.getSubStageId() == 4){
								if(Save.getDataAsInt (Save.getKeyIsClearStage (1, SceneMgr.getStageId (), SceneMgr.getSubStageId ())) == 1 &&
								   Save.getDataAsInt (Save.getKeyIsClearStage (2, SceneMgr.getStageId (), SceneMgr.getSubStageId ())) == 1){
									GameResult.PopUpMessageId = 4;
								}
								else{
									GameResult.PopUpMessageId = 3;
								}
							}
							break;
						case 6:
							// ボスステージのとき->ついにやったよ戦汰マスター
							if(SceneMgr.getSubStageId() == 1){
								GameResult.PopUpMessageId = 7;
							}
							break;
						}
					}
					else{
						IsPlayAfterBattleStory = false;
					}

					// グレードはトライしていた方が上がったらセーブする
					SaveDataManager.SAVE_KEY key = Save.getKeyGradeStage(3, SceneMgr.getStageId(), SceneMgr.getSubStageId());
					int grade = getGrade();
					if(grade > Save.getDataAsInt(key)){
						Save.setData(key, grade);
					}
				}

				// スコアを更新したらセーブ
				SaveDataManager.SAVE_KEY scoreKey3 = Save.getKeyBestScoreStage (3, SceneMgr.getStageId (), SceneMgr.getSubStageId ());
				if(score > Save.getDataAsInt(scoreKey3)) {
					Save.setData(scoreKey3, score);
				}

				// リーダーボードにサブミット
				SceneMgr.submitLeaderBoard("leaderboard_Player03", Save.culcScoreAmount(3));
				break;
			}
			// プレイヤー毎情報ここまで

			// プレイヤー合計はまとめて処理を行う
			// プレイヤー合計ももちろんスコアを更新したらセーブ
			int scoreSum = Save.culcScoreAmount(0);

			// リーダーボードにサブミットと保存
			if(scoreSum > Save.getDataAsInt (SaveDataManager.SAVE_KEY.BEST_SCORE_AMOUNT))
			{
				// The all-character total from culcScoreAmount(0) is saved and sent to the overall
				// leaderboard only when it beats the stored best.
				Save.setData(SaveDataManager.SAVE_KEY.BEST_SCORE_AMOUNT , scoreSum);
				SceneMgr.submitLeaderBoard("leaderboard_All", scoreSum);
			}

			// その他記録

			// 所持金合計
			Save.setData(SaveDataManager.SAVE_KEY.COIN_AMOUNT , Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_AMOUNT) + GetCoin);

			// 撃破数合計
			Save.setData(SaveDataManager.SAVE_KEY.DESTROY_AMOUNT , Save.getDataAsInt(SaveDataManager.SAVE_KEY.DESTROY_AMOUNT) + DestroyEnemyCount);

			// 肉食った数合計
			Save.setData(SaveDataManager.SAVE_KEY.EAT_COUNT , Save.getDataAsInt(SaveDataManager.SAVE_KEY.EAT_COUNT) + UseMeshiCount);

			// 酒飲んだ数合計
			Save.setData(SaveDataManager.SAVE_KEY.DRINK_COUNT , Save.getDataAsInt(SaveDataManager.SAVE_KEY.DRINK_COUNT) + UseSakeCount);
			
			// ここから実績----------------------------------------
			// GoooglePlayServiceがログイン済みなら
			if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			{
				// 実績ふわっとボタン
				GooglePlayManager.instance.reportAchievement("achievement_Welcome");

				// 通常プレイ中のボス討伐のとき
				if(SceneMgr.getStageId () == 1 && SceneMgr.getSubStageId() == 4){
					// Achievements are reported only while Google Play is connected. Boss
					// achievements depend on stage and sub-stage, and stages 4, 5 and 6 add one
					// per character.
					GooglePlayManager.instance.reportAchievement("achievement_DestroyBoss01");
				}
				else if(SceneMgr.getStageId () == 2 && SceneMgr.getSubStageId() == 4){
					GooglePlayManager.instance.reportAchievement("achievement_DestroyBoss02");
				}
				else if(SceneMgr.getStageId () == 3 && SceneMgr.getSubStageId() == 4){
					GooglePlayManager.instance.reportAchievement("achievement_DestroyBoss03");
				}
				else if(SceneMgr.getStageId () == 4 && SceneMgr.getSubStageId() == 4){
					switch(SceneMgr.getPlayer()){
					case SceneManager.PLAYER.PLAYER1:
						GooglePlayManager.instance.reportAchievement("achievement_DestroyBoss0401");
						break;
					case SceneManager.PLAYER.PLAYER2:
						GooglePlayManager.instance.reportAchievement("achievement_DestroyBoss0402");
						break;
					case SceneManager.PLAYER.PLAYER3:
						GooglePlayManager.instance.reportAchievement("achievement_DestroyBoss0403");
						break;
					}
				}
				else if(SceneMgr.getStageId () == 5 && SceneMgr.getSubStageId() == 4){
					GooglePlayManager.instance.reportAchievement("achievement_DestroyBoss05");

					switch(SceneMgr.getPlayer()){
					case SceneManager.PLAYER.PLAYER1:
						GooglePlayManager.instance.reportAchievement("achievement_ClearPlayer01");
						break;
					case SceneManager.PLAYER.PLAYER2:
						GooglePlayManager.instance.reportAchievement("achievement_ClearPlayer02");
						break;
					case SceneManager.PLAYER.PLAYER3:
						GooglePlayManager.instance.reportAchievement("achievement_ClearPlayer03");
						break;
					}
				}
				else if(SceneMgr.getStageId () == 6 && SceneMgr.getSubStageId() == 1){
					GooglePlayManager.instance.reportAchievement("achievement_DestroyBoss06");

					switch(SceneMgr.getPlayer()){
					case SceneManager.PLAYER.PLAYER1:
						GooglePlayManager.instance.reportAchievement("achievement_ClearPlayer01Ex");
						break;
					case SceneManager.PLAYER.PLAYER2:
						GooglePlayManager.instance.reportAchievement("achievement_ClearPlayer02Ex");
						break;
					case SceneManager.PLAYER.PLAYER3:
						GooglePlayManager.instance.reportAchievement("achievement_ClearPlayer03Ex");
						break;
					}
				}
				// 武神Rushマッチのときだけの撃破数実績
				else if(SceneMgr.getStageId () <= 0){
					// Stage ids of 0 or less get kill-count achievements. The checks are
					// cumulative, so 320 kills reports the 50, 100 and 300 ones.
					if(DestroyEnemyCount >= 50){
						GooglePlayManager.instance.reportAchievement("achievement_Mugengoku50");
					}
					if(DestroyEnemyCount >= 100){
						GooglePlayManager.instance.reportAchievement("achievement_Mugengoku100");
					}
					if(DestroyEnemyCount >= 300){
						GooglePlayManager.instance.reportAchievement("achievement_Mugengoku300");
					}
					if(DestroyEnemyCount >= 500){
						GooglePlayManager.instance.reportAchievement("achievement_Mugengoku500");
					}
					if(DestroyEnemyCount >= 1000){
						GooglePlayManager.instance.reportAchievement("achievement_Mugengoku1000");
					}
				}

				// コンボクリア
				if(MaxChainCount >= 100){
					// Chain achievements use the highest chain of this battle, so a 250 chain
					// reports both.
					GooglePlayManager.instance.reportAchievement("achievement_Combo100");
				}
				if(MaxChainCount >= 200){
					GooglePlayManager.instance.reportAchievement("achievement_Combo200");
				}

				// Eat合計
				if(Save.getDataAsInt(SaveDataManager.SAVE_KEY.EAT_COUNT) >= 100){
					// EAT_COUNT and the other lifetime totals were already increased above, so
					// this battle counts toward these thresholds.
					GooglePlayManager.instance.reportAchievement("achievement_Eat100");
				}

				// Drink合計
				if(Save.getDataAsInt(SaveDataManager.SAVE_KEY.DRINK_COUNT) >= 100){
					GooglePlayManager.instance.reportAchievement("achievement_Drink100");
				}

				// Coin合計
				if(Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_AMOUNT) >= 10000){
					GooglePlayManager.instance.reportAchievement("achievement_Coin01");
				}
				if(Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_AMOUNT) >= 50000){
					GooglePlayManager.instance.reportAchievement("achievement_Coin02");
				}

				// 全ステージクリア時
				if(Save.getTotalGrade(1) + Save.getTotalGrade(2) + Save.getTotalGrade(3)>= 300){
					// The three characters' total grades must sum to at least 300.
					GooglePlayManager.instance.reportAchievement("achievement_CompleteAll");
				}
			}
		}
		//--------------------------------------
		// リザルト用変数保存
		Save.Save ();

		// GameResult is filled on every ending; after a loss the score is culcFinalScore without
		// any bonus multiplier.
		GameResult.PlayTime = CurrentTime;
		GameResult.Score = score;
		GameResult.Coin = GetCoin;
		GameResult.DestroyCount = DestroyEnemyCount;
	}

	/// <summary>
	/// リザルトセーブ時の補助関数．選択肢を数えるために．
	/// </summary>
	/// <param name="optionId">Option identifier.</param>
	/// <param name="count">Count.</param>
	private void setOptionBonus(GameResult.OPTIONAL_BONUS_ID optionId, int count){
		// Count 0–4 maps to OptionalBonusId1–5; any other count is ignored.
		switch(count){
		case 0:
			GameResult.OptionalBonusId1 = (int)optionId;
			break;
		case 1:
			GameResult.OptionalBonusId2 = (int)optionId;
			break;
		case 2:
			GameResult.OptionalBonusId3 = (int)optionId;
			break;
		case 3:
			GameResult.OptionalBonusId4 = (int)optionId;
			break;
		case 4:
			GameResult.OptionalBonusId5 = (int)optionId;
			break;
		}
	}
	
	/// <summary>
	/// GUIを更新する
	/// </summary>
	public void updateGUI ()
	{
		// バーチャルパッド
		Vector2 positionTouchStart = Player.getPositionTouchStart (); 
		Vector2 positionTouch = Player.getPositionTouch (); 
		// A zero vector for either touch position counts as no touch, and the stick returns to its
		// start position. Otherwise the pointer follows the touch but stops at VirtualPadSize:
		// start (0,0) and touch (60,80) are 100 apart, so with size 40 the pointer sits at
		// (24,32).
		if (positionTouchStart != Vector2.zero && positionTouch != Vector2.zero) {
			TextureJoyStick.transform.localPosition = positionTouchStart;
			TextureJoyStickPointer.transform.localPosition = positionTouchStart + Mathf.Min (VirtualPadSize, Vector2.Distance (positionTouch, positionTouchStart)) * (positionTouch - positionTouchStart).normalized;
		} else {
			TextureJoyStick.transform.localPosition = JoyStickDefaultPosition;
			TextureJoyStickPointer.transform.localPosition = JoyStickDefaultPosition;
		}

		// 振り向きマーク角度をプレイヤーに応じて
		TextureEnemyPointer.transform.localRotation = new Quaternion (0.0f, 0.0f, 0.0f, TextureEnemyPointer.transform.localRotation.w);
		TextureEnemyPointer.transform.Rotate (Vector3.forward * 90.0f + Vector3.forward * Player.gameObject.transform.eulerAngles.y);

		// HP
		int currentHPSize = (int)(Player.HP / Player.getBaseHP () * BaseHPSize);
		// The target width is HP as a share of base HP times full width, so HP 50 of 200 at base
		// width 300 gives 75. Within 2 of the target the width snaps. Otherwise it moves by the
		// sign of the gap (integer division gives ±1) times HPBarChangeSpeed times deltaTime, cast
		// to int.
		if (currentHPSize > 0) {
			if(Mathf.Abs(TextureHP.width - currentHPSize) < 2){
				TextureHP.width =  currentHPSize;
			}
			else{
				TextureHP.width += (int)((currentHPSize - TextureHP.width)/Mathf.Abs(currentHPSize - TextureHP.width) * HPBarChangeSpeed * Time.deltaTime);
				// currentHPSize takes the width just drawn, so the label below matches the bar.
				currentHPSize = TextureHP.width;
			}
			
			TextureHP.enabled = true;
		} else {
			TextureHP.enabled = false;
		}
		// The text converts width back to HP rather than reading Player.HP: width 75 of 300 with
		// base HP 200 reads 50/200, so the number follows the bar as it slides.
		LabelHP.text = ((int)(currentHPSize * Player.getBaseHP() / BaseHPSize)).ToString() + "/" + Player.getBaseHP().ToString();

		// MP
		int currentMPSize = (int)(Player.MP / Player.getBaseMP () * BaseMPSize);
		// MP follows the same snap-or-slide rule and also uses HPBarChangeSpeed.
		if (currentMPSize > 0) {
			if(Mathf.Abs(TextureMP.width - currentMPSize) < 2){
				TextureMP.width =  currentMPSize;
			}
			else{
				TextureMP.width += (int)((currentMPSize - TextureMP.width)/Mathf.Abs(currentMPSize - TextureMP.width) * HPBarChangeSpeed * Time.deltaTime);
				currentMPSize = TextureMP.width;
			}
			
			TextureMP.enabled = true;
		} else {
			TextureMP.enabled = false;
		}
		LabelMP.text = ((int)(currentMPSize * Player.getBaseMP() / BaseMPSize)).ToString() + "/" + Player.getBaseMP().ToString();

		// 所持金
		LabelCoin.text = Coin.ToString ();

		// 残の敵の数
		LabelCount.text = (StageMgr.EnemyCount - DestroyEnemyCount).ToString();

		// バフ肉
		LabelMeshi.text = CountMeshi.ToString ();
		LabelMeshiAlt.text = CountMeshi.ToString ();

		// バフ酒
		LabelSake.text = CountSake.ToString ();
		LabelSakeAlt.text = CountSake.ToString ();

		// ボス
		if (Boss != null) {
			// HP
			int currentBossHPSize = (int)((Boss.HP - 0.01f) % BossHPBannerSize / BossHPBannerSize * BaseBossHPSize);
			// The main boss bar shows only the HP inside the current band of BossHPBannerSize.
			// With banner 100 and full width 200, HP 250 gives 249.99 % 100 = 49.99, so width 99,
			// while HP 200 gives 199, a full band. Subtracting 0.01 keeps exact multiples from
			// showing an empty bar.
			if (currentBossHPSize > 0) {
				// A new target is chosen when the bar is within 2 of the old target or the target
				// exceeds last frame's size; otherwise the width keeps sliding toward
				// TargetBossHPSize.
				if(Mathf.Abs(TextureBossHP.width - TargetBossHPSize) < 2 || TargetBossHPSize > PrevBossHPSize){
					// When the size rises above the target (a band was emptied), the bar is first
					// sent down to width 1 so it visibly drains, and only on a later pass is the
					// target set to the new band's size.
					if(currentBossHPSize > TargetBossHPSize){
						if(PrevTargetBossHPSize != 1){
							TargetBossHPSize =  1;
							PrevTargetBossHPSize = TargetBossHPSize;
						}
						else{
							PrevTargetBossHPSize = 1;
							TargetBossHPSize = currentBossHPSize;
						}
					}
					else{
						PrevTargetBossHPSize = TargetBossHPSize;
						TargetBossHPSize =  currentBossHPSize;
					}
				}
				else{
					// The step is the sign of the gap times speed times deltaTime; upward moves,
					// as when a new band refills, are scaled by 0.6 so refilling is slower than
					// draining.
					float indexForLandingMotion = (float)(TargetBossHPSize - TextureBossHP.width)/Mathf.Abs(TargetBossHPSize - TextureBossHP.width) * HPBarChangeSpeed * Time.deltaTime;
					if(indexForLandingMotion > 0){
						indexForLandingMotion *= 0.6f;
					}
					TextureBossHP.width += (int)(indexForLandingMotion);
				}
				
				TextureBossHP.enabled = true;
			} else {
				TextureBossHP.enabled = false;
			}

			// ちらつき防止のため
			int currentBossHPSubSize = PrevBossHPSubSize;
			// The lower bar keeps last frame's value and is recomputed only when the main bar
			// grows, meaning a band just rolled over. It then shows HP above one band as a share
			// of base HP: base 500, HP 300, banner 100 and width 200 give 80.
			if(currentBossHPSize > PrevBossHPSize){
				currentBossHPSubSize = (int)((Boss.HP - BossHPBannerSize) / Boss.getBaseHP() * BaseBossHPSubSize);
			}

			if (currentBossHPSubSize > 0) {
				if(Mathf.Abs(currentBossHPSubSize - TextureBossHPSub.width) < 2){
					TextureBossHPSub.width =  currentBossHPSubSize;
				}
				else{
					TextureBossHPSub.width += (int)((currentBossHPSubSize - TextureBossHPSub.width)/Mathf.Abs(currentBossHPSubSize - TextureBossHPSub.width) * HPBarChangeSpeed * Time.deltaTime);
				}

				TextureBossHPSub.enabled = true;
			} else {
				TextureBossHPSub.enabled = false;
			}

			// These previous-frame values are what the next call compares against to spot a band
			// roll-over.
			PrevBossHPSize = currentBossHPSize;
			PrevBossHPSubSize = currentBossHPSubSize;

		}
		else {
			TextureBossHP.enabled = false;
			TextureBossHPSub.enabled = false;
		}


		// コマンドボタンがタッチされたら、一定時間UIの背景などを消す
		if (isPressAnyButton ()) {
			// While any attack, guard or stick input is held, the corner panels and pause button
			// hide and an alternate right panel shows. They return 3 seconds of CurrentTime after
			// the last input.
			PanelButtonLeft.gameObject.SetActive(false);
			PanelButtonRight.gameObject.SetActive(false);
			PanelButtonRightAlt.gameObject.SetActive(true);
			PanelTopLeft.gameObject.SetActive(false);
			PanelTopRight.gameObject.SetActive(false);
			TexturePause.gameObject.SetActive(false);
			UIRemoveTime = CurrentTime;
		} else if (CurrentTime > UIRemoveTime + 3.0f) {
			PanelButtonLeft.gameObject.SetActive(true);
			PanelButtonRight.gameObject.SetActive(true);
			PanelButtonRightAlt.gameObject.SetActive(false);
			PanelTopLeft.gameObject.SetActive(true);
			PanelTopRight.gameObject.SetActive(true);
			TexturePause.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// コマンドボタンが最初に押されたら
	/// </summary>
	public void atackButtonStart ()
	{
		// These forwarders let UI buttons reach the player and rely on Player having been spawned
		// by init.
		Player.atackButtonStart ();
	}

	/// <summary>
	/// コマンドボタンが離されたら
	/// </summary>
	public void atackButtonEnd ()
	{
		Player.atackButtonEnd ();
	}

	/// <summary>
	/// 特殊技
	/// </summary>
	public void specialAtack(){
		Player.specialAtack ();
	}

	/// <summary>
	/// 防御コマンドボタンが最初に押されたら
	/// </summary>
	public void defenceStart ()
	{
		Player.defenceStart ();
	}
	
	/// <summary>
	/// 防御コマンドボタンが離されたら
	/// </summary>
	public void defenceEnd ()
	{
		Player.defenceEnd ();
	}

	/// <summary>
	/// 立ち位置を入れ替える
	/// </summary>
	public void changeLookPosition(){
		// Both look-position methods look the camera component up on each call instead of using
		// the GameCamera cached in init.
		Camera.main.GetComponent<GameCameraController> ().changeLookPosition ();
	}

	/// <summary>
	/// 立ち位置を入れ替える（戻す）
	/// </summary>
	public void changeLookPositionReverse(){
		Camera.main.GetComponent<GameCameraController> ().changeLookPositionReverse ();
	}

	/// <summary>
	/// バーチャルパッド以外のボタンがクリックされたか判定
	/// </summary>
	/// <returns>The touch.</returns>
	/// <param name="position">Position.</param>
	public bool checkIsTapGUI(Vector3 position){

		RaycastHit hit;
		// Casts up to 100 units from the GUI camera through the screen point, hitting only
		// colliders on the GUI layer.
		if (Physics.Raycast (CameraMainGUI.ScreenPointToRay(position), out hit, 100.0f, 1 << LayerMask.NameToLayer("GUI"))) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// いずれかのボタンをを押しているか判定（クリックレイキャストじゃなく、キーの絶対押下で判定）
	/// </summary>
	/// <returns><c>true</c>, いずれかのボタンを押しているか判定（クリックレイキャストじゃなく、キーの絶対押下で判定）.</returns>
	public bool isPressAnyButton(){
		
		// Counts held buttons 01–04, or either raw axis past 0.1 in magnitude, so a stick resting
		// under 0.1 does not count.
		if (Input.GetButton ("Button01") || Input.GetButton ("Button02") || Input.GetButton ("Button03") || 
		    Input.GetButton ("Button04") || Mathf.Abs(Input.GetAxisRaw ("Horizontal")) > 0.1f || Mathf.Abs(Input.GetAxisRaw ("Vertical")) > 0.1f) {
			return true;
		} 
		return false;
	}

	/// <summary>
	/// 時間を加算
	/// </summary>
	/// <param name="time">Time.</param>
	public void addGameTime(float time) {
	}

	/// <summary>
	/// 所持金と獲得金額を増加
	/// </summary>
	/// <param name="coin">Coin.</param>
	public void addCoin(int coin) {
		// Coin is the running stock saved back after a win, while GetCoin counts only this
		// battle's pickups and feeds GameResult.Coin and the lifetime coin total.
		Coin += coin;
		GetCoin += coin;
	}

	/// <summary>
	/// 敵を倒した数をインクリメント
	/// </summary>
	public void decrementEnemyCount() {
		// Increases the kill count. Remaining enemies are shown as StageMgr.EnemyCount minus this
		// value, and reaching zero ends a non-EX stage.
		DestroyEnemyCount++;
	}

	/// <summary>
	/// クリティカル開始
	/// </summary>
	public void setCritical() {
		// Slow motion at 0.2 lasts until unsetCritical resets timeScale to 1; result() and
		// finish() also set timeScale.
		CriticalObj.SetActive (true);

		//　時を止める
		Time.timeScale = 0.2f;

		//　カメラを前進
		Camera.main.GetComponent<GameCameraController>().setCameraCritical();
	}

	/// <summary>
	/// クリティカル終了
	/// </summary>
	public void unsetCritical() {
		CriticalObj.SetActive (false);

		//　時を止めるのをやめ
		Time.timeScale = 1.0f;

		//　カメラを戻す
		Camera.main.GetComponent<GameCameraController>().setCameraDefault ();
	}

	/// <summary>
	/// chainの初期化．hitするたびにコールしてる
	/// </summary>
	public void setChain() {
		// The first hit after a reset only moves ChainCount from -1 to 0 without showing the
		// counter; the second hit makes it 1 and shows it, so hits 1, 2, 3 give 0, 1, 2.
		if (ChainCount < 0) {
			ChainCount = 0;
		} else if(ChainObj.activeSelf == false) {
			ChainCount ++;
			ChainObj.SetActive (true);
		} else {
			ChainCount ++;
		}

		// Maxのチェック
		if (ChainCount > MaxChainCount) {
			// MaxChainCount feeds the 100-chain bonus and the 100 and 200 chain achievements in
			// saveResult.
			MaxChainCount = ChainCount;
		}

		// GUI
		LabelChainCount.text = ChainCount.ToString ();

		// 何コンボににより可良秀極をGUIに表示
		if (ChainCount < 10) {
			// Rank text by count: under 10, 10–29, 30–99, then 100 and up.
			LabelChainMessage.text = "可";
		} else if (ChainCount < 30) {
			LabelChainMessage.text = "良";
		} else if (ChainCount < 100) {
			LabelChainMessage.text = "優";
		} else {
			LabelChainMessage.text = "極";
		}

		// mainGame ends the chain 3 seconds after this time.
		LastChainTime = CurrentTime;
		
	}

	/// <summary>
	/// chain終了．攻撃1シーケンスの終わりにコールしてる
	/// </summary>
	public void unsetChain() {
		ChainObj.SetActive (false);
		// Back to -1, so the next hit again only arms the chain.
		ChainCount = -1;
	}

	/// <summary>
	/// 現在のchainのカウント数を返却
	/// </summary>
	/// <returns>The chain count.</returns>
	public int getChainCount() {
		return ChainCount;
	}

	/// <summary>
	/// 現在の倒したかずを返却
	/// </summary>
	/// <returns>The destroy enemy count.</returns>
	public int getDestroyEnemyCount() {
		return DestroyEnemyCount;
	}

	/// <summary>
	/// バフ肉を使用
	/// </summary>
	public void useMeshi() {
		// Works only during MAIN_GAME with stock left and the player alive (IsArrive). Adds HP
		// equal to base HP and counts the use toward the EAT_COUNT total.
		if (CountMeshi > 0 && State == STATE.MAIN_GAME && Player.IsArrive()) {
			Player.addHP(Player.getBaseHP());
			decrementMeshi();

			AudioSource.PlayClipAtPoint(SoundUseItem, Camera.main.transform.position);
		}
	}

	/// <summary>
	/// バフ肉を獲得（仕様変更で使わない）
	/// </summary>
	public void incrementMeshi() {

		// 3個まで
		CountMeshi = Mathf.Min (3, CountMeshi + 1);
	}

	/// <summary>
	/// バフ肉を消費
	/// </summary>
	public void decrementMeshi() {
		
		// 最小0個
		CountMeshi = Mathf.Max (0, CountMeshi - 1);
		// Stock never goes below 0, but the use counter goes up on every call.
		UseMeshiCount ++;
	}

	/// <summary>
	/// バフ酒を使用
	/// </summary>
	public void useSake() {
		// Mirrors useMeshi for MP and the DRINK_COUNT total.
		if (CountSake > 0 && State == STATE.MAIN_GAME && Player.IsArrive()) {
			Player.addMP(Player.getBaseMP());
			decrementSake();
			
			AudioSource.PlayClipAtPoint(SoundUseItem, Camera.main.transform.position);
		}
	}

	/// <summary>
	/// バフ酒を獲得（仕様変更で使わない）
	/// </summary>
	public void incrementSake() {
		
		// 3個まで
		CountSake = Mathf.Min (3, CountSake + 1);
	}
	
	/// <summary>
	/// バフ酒を消費
	/// </summary>
	public void decrementSake() {
		
		// 最小0個
		CountSake = Mathf.Max (0, CountSake - 1);
		UseSakeCount ++;
	}

	/// <summary>
	/// ゲームのテンポからグレード計算．
	/// </summary>
	/// <returns>The grade.</returns>
	public int getGrade() {
		int grade = 0;
		
		// Tempo is final score over the stage's total HP, times 100, and boss stages multiply it
		// by 1.5. Under 80 is NORMAL, under 100 BRONZE, under 130 SILVER, else GOLD, so tempo 70
		// on a boss stage becomes 105, SILVER.
		float gameTempoTmp = ((Player.culcFinalScore() / StageMgr.getHPAmount()) * 100);
		if(IsBossStage){
			// ボスステージはテンポに1.5倍の補正をかける
			gameTempoTmp = gameTempoTmp * 1.5f;
		}
		if (gameTempoTmp < 80.0f) {
			grade = (int)SaveDataManager.GRADE.NORMAL;
		} else if (gameTempoTmp < 100.0f) {
			grade = (int)SaveDataManager.GRADE.BRONZE;
		} else if (gameTempoTmp < 130.0f) {
			grade = (int)SaveDataManager.GRADE.SILVER;
		} else {
			grade = (int)SaveDataManager.GRADE.GOLD;
		}
		return grade;
	}

	/// <summary>
	/// 振動
	/// </summary>
	public void vibrate()
	{
		// Vibrates only when the saved setting equals 1.
		if (Save.getDataAsInt (SaveDataManager.SAVE_KEY.USE_VIBRATION) == 1)
		{
			Handheld.Vibrate ();
		}
	}

	public void removeBlind(){
		// Hides ObjBlind; nothing in this class shows it again.
		ObjBlind.transform.gameObject.SetActive (false);
	}
}
