/*
 * Persistent scene controller that moves every scene change through three phases in Update. First
 * a fade-in overlay plays for at least 0.35 s. Then loadScene starts an async level load and picks
 * the BGM and coin shop visibility. After the load ends and 0.3 s more pass, the fade-out overlay
 * plays and is hidden. changeScene and changeSceneForce start this cycle by clearing three loaded
 * flags, and changeScene refuses while any flag is false. The class also holds stage, player and
 * back-number selections and applies the saved sound setting. It registers Google Play event
 * handlers in Start and removes them in OnDestroy.
 */
using UnityEngine;
using System.Security.Cryptography;

public class SceneManager : MonoBehaviour {
	private SaveDataManager Save;						//データセーブ
	/// <summary>
	/// The requested target scene set by changeScene; loadScene switches on it, and getScene and
	/// getCurrentScene both return it even before its level has loaded.
	/// </summary>
	private SCENE Scene;									//現在のモード
	public GameObject GUITransitionInPrefab;	//遷移用モーション
	public GameObject GUITransitionOutPrefab;	//遷移用モーション
	private UIRoot GUITransitionIn;
	private UIRoot GUITransitionOut;
	public AudioClip BGMMenu;
	public AudioClip BGMJingle;
	public AudioClip BGMCredit;
	/// <summary>
	/// Lower bound on how long the overlay stays after the level finishes loading, counted from the
	/// first frame the load is seen as done.
	/// </summary>
	private readonly float MinLoadTime = 0.3f;		//ロード最低時間
	/// <summary>
	/// Lower bound on the fade-in phase, counted from TransitionStartTime.
	/// </summary>
	private readonly float MinTransitionTime = 0.35f;	//遷移最低時間
	public GameObject CoinShopPrefab;
	private GameObject CoinShopObj;
	private CoinShop CoinShopInstance;

	//	ゲームシーン
	public enum SCENE {
		TITLE,									//	タイトル
		SETTING,								//	設定
		MEMORY,									//	メモリー
		STATUS,									//	ステイタス
		BACK_NUMBER,							//	裏スト
		GALLERY,								//	ギャラリー
		HELP,									//	ヘルプ
		CHARACTER_SELECT,						//	キャラクター画像（非推奨）
		STAGE_SELECT,							//	ステージセレクト
		SHOP,									//	ショップ
		STORY_BEFORE_BATTLE,					//	ストーリー（戦闘前）
		STORY_AFTER_BATTLE,						//	ストーリー（戦闘後）
		STORY_BACK_NUMBER_BEFORE_BATTLE,		//	裏ストーリー（戦闘前）
		STORY_BACK_NUMBER_AFTER_BATTLE,			//	裏ストーリー（戦闘後）
		CREDIT,									//	クレジット
		CREDIT_BACK_NUMBER,						//	裏スト用クレジット
		MAIN_GAME,								//	ゲーム
		GAME_RESULT,							//	リザルト
	}

	//	プレイヤー
	public enum PLAYER {
		PLAYER1,    //プレイヤー１
		PLAYER2,    //プレイヤー２
		PLAYER3,	//プレイヤー３
	}

	//	シーン管理用フラグ
	private bool IsSceneLoaded;
	/// <summary>
	/// Each flag is true once its phase is finished; all three true means no transition is running.
	/// </summary>
	private bool IsTransitionInLoaded;
	private bool IsTransitionOutLoaded;
	private string StageName;			//ステージ名
	private PLAYER Player;				//プレイヤー
	private int StageId;				//ステージID
	private int SubStageId;				//ステージサブID
	/// <summary>
	/// Level-type name used only for bookkeeping; story scenes record "Story" while the level
	/// actually loaded is StageName.
	/// </summary>
	private string CurrentScene;		//現在のシーン
	private string PrevScene;			//前のシーン

	//	時間管理用フラグ
	private float CurrentTime;			// 現在時間
	/// <summary>
	/// 0 acts as "not yet recorded"; Update stores the real start time on the first frame after the
	/// async load ends.
	/// </summary>
	private float LoadStartTime;
	private float TransitionStartTime;	// 遷移開始時間
	/// <summary>
	/// When false, the fade-out overlay is never started for this transition.
	/// </summary>
	private bool DoTransition;

	//	ゲーム開始時に選択した裏ストのNoを記録
	private int BackNumberPlayerId;
	/// <summary>
	/// -1 means no back-number selection; loadScene resets both values to -1 on any scene outside
	/// the back-number flow.
	/// </summary>
	private int BackNumberPage;

	void Start () {
		//	このゲームオブジェクトは破棄しない
		DontDestroyOnLoad(gameObject);
		//	トランジションオブジェクトをロード
		GameObject objTrans = Instantiate(GUITransitionInPrefab) as GameObject;
		// The overlays and the coin shop are kept across level loads because loadScene replaces
		// the whole level.
		DontDestroyOnLoad(objTrans);
		GUITransitionIn = objTrans.GetComponent<UIRoot>();
		//	トランジションオブジェクトをロード
		GameObject objTransOut = Instantiate(GUITransitionOutPrefab) as GameObject;
		DontDestroyOnLoad(objTransOut);
		GUITransitionOut = objTransOut.GetComponent<UIRoot>();
		//	コインショップをロード
		CoinShopObj = Instantiate(CoinShopPrefab) as GameObject;
		DontDestroyOnLoad(CoinShopObj);
		CoinShopInstance = CoinShopObj.GetComponent<CoinShop>();
		// Hidden until loadScene enables it for STAGE_SELECT or SHOP.
		CoinShopObj.gameObject.SetActive(false);
		//	フラグ設定
		IsSceneLoaded = true;
		IsTransitionInLoaded = true;
		IsTransitionOutLoaded = true;
		Scene = SCENE.TITLE;
		//	セーブデータ作成
		Save = SaveDataManager.getInstance();
		// If no save could be loaded, a fresh save is formatted.
		if (!Save.LoadForce()) SaveDataManager.formatData();
		//	トランジションオブジェクトのTweenをセットアップ
		finishTweenIn();
		finishTweenOut();
		//	時間関連の初期化
		CurrentTime = 0.0f;
		BackNumberPage = -1;
		BackNumberPlayerId = -1;
	
		//	音声チェック
		checkSound();
		//	GooglePlayConnectionのイベントを登録
		Singletone<GooglePlayConnection>.instance.addEventListener("player_connected", OnPlayerConnected);
		Singletone<GooglePlayConnection>.instance.addEventListener("player_disconnected", OnPlayerDisconnected);
		//	GooglePlayManagerのイベントを登録
		Singletone<GooglePlayManager>.instance.addEventListener("achievement_updated", OnAchivmentUpdated);
		Singletone<GooglePlayManager>.instance.addEventListener("player_loaded", OnPlayerInfoLoaded);
		Singletone<GooglePlayManager>.instance.addEventListener("score_submited", OnScoreSubmited);
		//	接続済みならプレイヤーを読み込む
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected();
		}
		//	GooglePlayへの接続処理
		Singletone<GooglePlayConnection>.instance.start(5);
		Singletone<GooglePlayConnection>.instance.connect();
	}
	
	void Update () {
		//	トランジションのフェード中(暗くなる処理)
		if (!IsTransitionInLoaded) {
			//	トランジションが終了しているか && 最低遷移時間が経過している
			if (isTweenInDone() && CurrentTime > TransitionStartTime + MinTransitionTime) {
				//	シーン切り替え処理を開始
				IsTransitionInLoaded = true;
				// The level is swapped only while the fade-in overlay fully covers the screen.
				// Example: changeScene at CurrentTime 10.0 sets TransitionStartTime 10.0, so this
				// runs on the first frame after 10.35 on which no fade-in tween is still enabled.
				loadScene();
				LoadStartTime = 0.0f;
			}
		}
		//	シーン読み込み中（中間処理）
		else if (!IsSceneLoaded) {
			if (!Application.isLoadingLevel) {
				//	読み込み開始時間を記録
				if (LoadStartTime == 0.0f) {
					// This frame only records the time; the scene counts as loaded on a later
					// frame. Example: load ends at 11.0, so the overlay stays until a frame after
					// 11.3.
					LoadStartTime = CurrentTime;
				}
				//	最低読み込み時間以上&&読み込み完了
				else if (CurrentTime > LoadStartTime + MinLoadTime) {
					IsSceneLoaded = true;
					checkSound();
					// The fade-in overlay is hidden only now, after the new scene has been set up
					// beneath it.
					finishTweenIn();
					//	遷移処理を行うか判定
					if (DoTransition) {
						startTweenOut();
					}
					// Runs once per transition, after the previous level is gone, so its
					// unreferenced assets can be released.
					System.GC.Collect();
					Resources.UnloadUnusedAssets();
				}
			}
		}
		else {
			// Fade-out phase, entered only after both the fade-in and the load have finished.
			if (!IsTransitionOutLoaded) {
				if (isTweenOutDone()) {
					finishTweenOut();
					IsTransitionOutLoaded = true;
					//	リザルトならジングルを再生
					if (Scene == SCENE.GAME_RESULT) {
						// The result jingle plays once, after the fade-out has ended.
						audio.clip = BGMJingle;
						audio.Play();
						audio.loop = false;
					}
				}
			}
		}
		//	時間を更新
		CurrentTime += Time.deltaTime;
	}

	/// <summary>
	/// シーン切り替え処理
	/// </summary>
	public void loadScene() {
		// Each case records PrevScene, sets CurrentScene and starts the async load. Menu scenes
		// keep BGMMenu running without a restart when it is already the assigned clip.
		switch (Scene) {
			case SCENE.TITLE:
				PrevScene = CurrentScene;
				CurrentScene = "Title";
				Application.LoadLevelAsync(CurrentScene);
				if (audio.clip != BGMMenu) {
					audio.clip = BGMMenu;
					audio.Play();
					audio.loop = true;
				}
				CoinShopObj.gameObject.SetActive(false);
				break;
			case SCENE.SETTING:
				PrevScene = CurrentScene;
				CurrentScene = "Setting";
				Application.LoadLevelAsync(CurrentScene);
				if (audio.clip != BGMMenu) {
					audio.clip = BGMMenu;
					audio.Play();
					audio.loop = true;
				}
				CoinShopObj.gameObject.SetActive(false);
				break;
			case SCENE.MEMORY:
				PrevScene = CurrentScene;
				CurrentScene = "Memory";
				Application.LoadLevelAsync(CurrentScene);
				// MEMORY and BACK_NUMBER also restart the menu BGM if it is assigned but stopped,
				// as it is after the credits call Stop.
				if (audio.clip != BGMMenu) {
					audio.clip = BGMMenu;
					audio.Play();
					audio.loop = true;
				} else if (!audio.isPlaying) {
					audio.Play();
				}
				CoinShopObj.gameObject.SetActive(false);
				break;
			case SCENE.STATUS:
				PrevScene = CurrentScene;
				CurrentScene = "Status";
				Application.LoadLevelAsync(CurrentScene);
				if (audio.clip != BGMMenu) {
					audio.clip = BGMMenu;
					audio.Play();
					audio.loop = true;
				}
				CoinShopObj.gameObject.SetActive(false);
				break;
			case SCENE.BACK_NUMBER:
				PrevScene = CurrentScene;
				CurrentScene = "BackNumber";
				Application.LoadLevelAsync(CurrentScene);
				if (audio.clip != BGMMenu) {
					audio.clip = BGMMenu;
					audio.Play();
					audio.loop = true;
				} else if (!audio.isPlaying) {
					audio.Play();
				}
				CoinShopObj.gameObject.SetActive(false);
				break;
			case SCENE.GALLERY:
				PrevScene = CurrentScene;
				CurrentScene = "Gallery";
				Application.LoadLevelAsync(CurrentScene);
				if (audio.clip != BGMMenu) {
					audio.clip = BGMMenu;
					audio.Play();
					audio.loop = true;
				}
				CoinShopObj.gameObject.SetActive(false);
				break;
			case SCENE.CREDIT:
			// Both credit variants load the same Credit level.
			case SCENE.CREDIT_BACK_NUMBER:
				PrevScene = CurrentScene;
				CurrentScene = "Credit";
				Application.LoadLevelAsync(CurrentScene);
				audio.Stop();
				CoinShopObj.gameObject.SetActive(false);
				break;
			case SCENE.HELP:
				PrevScene = CurrentScene;
				CurrentScene = "Help";
				Application.LoadLevelAsync(CurrentScene);
				if (audio.clip != BGMMenu) {
					audio.clip = BGMMenu;
					audio.Play();
					audio.loop = true;
				}
				CoinShopObj.gameObject.SetActive(false);
				break;
			case SCENE.CHARACTER_SELECT:
				PrevScene = CurrentScene;
				CurrentScene = "CharacterSelect";
				Application.LoadLevelAsync(CurrentScene);
				if (audio.clip != BGMMenu) {
					audio.clip = BGMMenu;
					audio.Play();
					audio.loop = true;
				}
				CoinShopObj.gameObject.SetActive(false);
				break;
			case SCENE.STAGE_SELECT:
				PrevScene = CurrentScene;
				CurrentScene = "StageSelect";
				Application.LoadLevelAsync(CurrentScene);
				if (audio.clip != BGMMenu) {
					audio.clip = BGMMenu;
					audio.Play();
					audio.loop = true;
				}
				// The coin shop is shown only for STAGE_SELECT and SHOP; every other case hides
				// it.
				CoinShopObj.gameObject.SetActive(true);
				break;
			case SCENE.SHOP:
				PrevScene = CurrentScene;
				CurrentScene = "Shop";
				Application.LoadLevelAsync(CurrentScene);
				if (audio.clip != BGMMenu) {
					audio.clip = BGMMenu;
					audio.Play();
					audio.loop = true;
				}
				CoinShopObj.gameObject.SetActive(true);
				break;
			case SCENE.STORY_BEFORE_BATTLE:
				PrevScene = CurrentScene;
				CurrentScene = "Story";
				// Story scenes load the level named by StageName, so setStage must be called
				// before changing to them.
				Application.LoadLevelAsync(getStageName());
				audio.Stop();
				CoinShopObj.gameObject.SetActive(false);
				break;
			case SCENE.STORY_AFTER_BATTLE:
				PrevScene = CurrentScene;
				CurrentScene = "Story";
				Application.LoadLevelAsync(getStageName());
				audio.Stop();
				CoinShopObj.gameObject.SetActive(false);
				break;
			case SCENE.STORY_BACK_NUMBER_BEFORE_BATTLE:
				PrevScene = CurrentScene;
				CurrentScene = "Story";
				Application.LoadLevelAsync(getStageName());
				audio.Stop();
				CoinShopObj.gameObject.SetActive(false);
				break;
			case SCENE.STORY_BACK_NUMBER_AFTER_BATTLE:
				PrevScene = CurrentScene;
				CurrentScene = "Story";
				Application.LoadLevelAsync(getStageName());
				audio.Stop();
				CoinShopObj.gameObject.SetActive(false);
				break;
			case SCENE.MAIN_GAME:
				PrevScene = CurrentScene;
				CurrentScene = "MainGame";
				// If a level with a "Stage"-tagged object is already loaded, the game starts by
				// switching its StageManager state instead of reloading the level.
				GameObject stageObj = GameObject.FindGameObjectWithTag("Stage");
				if (stageObj == null) {
					Application.LoadLevelAsync(getStageName());
				} else {
					StageManager stageMgr = stageObj.GetComponentInChildren<StageManager>();
					stageMgr.changeState(StageManager.STATE.INIT_MAIN_GAME);
				}
				audio.Stop();
				// Clearing the clip makes the next menu scene's clip comparison fail, so BGMMenu
				// is assigned again and started from the beginning.
				audio.clip = null;
				CoinShopObj.gameObject.SetActive(false);
				break;
			case SCENE.GAME_RESULT:
				PrevScene = CurrentScene;
				CurrentScene = "GameResult";
				Application.LoadLevelAsync(CurrentScene);
				audio.Stop();
				CoinShopObj.gameObject.SetActive(false);
				break;
		}
		//	裏ストから遷移して来ないときは、ページを-1にしておく
		switch (Scene) {
			case SCENE.STORY_BACK_NUMBER_BEFORE_BATTLE:
			case SCENE.STORY_BACK_NUMBER_AFTER_BATTLE:
			case SCENE.BACK_NUMBER:
				break;
			default:
				BackNumberPage = -1;
				BackNumberPlayerId = -1;
				break;
		}
	}
	/// <summary>
	/// シーン遷移を強制させる
	/// </summary>
	/// <param name="scene">次のシーン</param>
	/// <param name="doTransitionIn">遷移用イン処理をさせるかどうか</param>
	/// <param name="doTransitionOut">遷移用アウト処理をさせるかどうか</param>
	public void changeSceneForce(SCENE scene, bool doTransitionIn=true, bool doTransitionOut=true) {
		//	次に行くシーン
		Scene = scene;
		//	読み込みをそれぞれ未完了に
		IsSceneLoaded = false;
		// Unlike changeScene there is no busy check here, so this can interrupt a transition
		// already in progress by resetting all three phases.
		IsTransitionInLoaded = false;
		IsTransitionOutLoaded = false;
		DoTransition = doTransitionOut;
		//	遷移イン処理を行うか判定
		if (doTransitionIn) {
			startTweenIn();
		}
		//	時間を更新
		TransitionStartTime = CurrentTime;
	}
	/// <summary>
	/// シーン遷移
	/// </summary>
	/// <param name="scene">次のシーン</param>
	/// <param name="doTransition">遷移をさせるかどうか</param>
	public void changeScene(SCENE scene, bool doTransition=true) {
		//	遷移中は受け付けない
		if (!IsSceneLoaded || !IsTransitionInLoaded || !IsTransitionOutLoaded) return;
		//	次に行くシーン
		Scene = scene;
		//	読み込みをそれぞれ未完了に
		IsSceneLoaded = false;
		// The flags are cleared before the tween starts so that Update and further changeScene
		// calls see a transition in progress.
		IsTransitionInLoaded = false;
		IsTransitionOutLoaded = false;
		DoTransition = doTransition;
		//	遷移イン処理を行うか判定
		if (DoTransition) {
			// With doTransition false, neither overlay is started for this change.
			startTweenIn();
		}
		//	時間を更新
		TransitionStartTime = CurrentTime;
	}

	//	ステージ情報を設定
	public void setStage(int stage, int subStage=1) {
		StageId = stage;
		SubStageId = subStage;
		//	裏ストじゃない場合
		if (stage > 0) {
			// Example: setStage(2, 3) gives "Stage2-3"; any stage of 0 or less gives "StageEx"
			// whatever subStage is.
			StageName = "Stage" + stage.ToString() + "-" + subStage.ToString();
		}
		//	裏スト
		else {
			StageName = "StageEx";
		}
	}

	//	ステージ名を取得
	public string getStageName() { return StageName; }

	//	ステージIDを取得
	public int getStageId() { return StageId; }
	//	サブステージIDを取得
	public int getSubStageId() { return SubStageId; }

	//	現在のシーン取得シーンを取得
	public SCENE getCurrentScene() { return Scene; }

	//	シーンを取得
	public SCENE getScene() { return Scene; }

	//	トランジションが終了しているかを取得
	public bool isTransitionDone() { return IsTransitionInLoaded && IsTransitionOutLoaded; }

	//	プレイヤーを設定
	public void setPlayer(PLAYER player) { Player = player; }

	//	プレイヤーを取得
	public PLAYER getPlayer() { return Player; }

	//	音声チェック
	public void checkSound() {
		//	ローカルデータのロード
		Save.Load();
		// Save data is reloaded on every call so a changed sound setting is picked up. The
		// function runs in Start and after each load so objects in the new scene get the setting.
		// FindObjectsOfType returns only active objects, so objects activated later keep their own
		// state.
		if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_SOUND) == 0) {
			AudioSource[] sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach(AudioSource source in sources){
				source.mute = true;
			}

			UIPlaySound[] playSounds = FindObjectsOfType(typeof(UIPlaySound)) as UIPlaySound[];
			foreach(UIPlaySound source in playSounds){
				source.volume = 0;
			}
		} else {
			AudioSource[] sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach(AudioSource source in sources){
				source.mute = false;
			}
			
			UIPlaySound[] playSounds = FindObjectsOfType(typeof(UIPlaySound)) as UIPlaySound[];
			foreach(UIPlaySound source in playSounds){
				source.volume = 1;
			}
		}
	}

	/// <summary>
	/// 前のシーンを取得
	/// </summary>
	public string getPrevScene() {
		return PrevScene;
	}

	/// <summary>
	/// トランジション（遷移）イン処理を開始
	/// </summary>
	private void startTweenIn() {
		// The overlay is activated first so that its tweens can run.
		GUITransitionIn.gameObject.SetActive(true);
		UITweener[] Tweens = GUITransitionIn.GetComponentsInChildren<UITweener>();
		foreach (UITweener tween in Tweens) {
			// isTweenInDone treats any enabled tween as still running, so each is re-enabled and
			// restarted here.
			tween.enabled = true;	//	遷移イン
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}

	/// <summary>
	/// トランジション（遷移）アウト処理を開始
	/// </summary>
	private void startTweenOut() {
		GUITransitionOut.gameObject.SetActive(true);
		UITweener[] Tweens = GUITransitionOut.GetComponentsInChildren<UITweener>();
		foreach (UITweener tween in Tweens) {
			tween.enabled = true;	//	遷移アウト
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}

	/// <summary>
	/// トランジションインが終了したか判定
	/// </summary>
	private bool isTweenInDone() {
		// Starts true, so an overlay with no tweens counts as finished at once.
		bool ret = true;
		UITweener[] Tweens = GUITransitionIn.GetComponentsInChildren<UITweener>();
		foreach (UITweener tween in Tweens) {
			//	アニメーションが実行中のものがあったらfalse
			if (tween.enabled) {
				ret = false;
			}
		}
		return ret;
	}

	/// <summary>
	/// トランジションアウトが終了したか判定
	/// </summary>
	private bool isTweenOutDone() {
		bool ret = true;
		UITweener[] Tweens = GUITransitionOut.GetComponentsInChildren<UITweener>();
		foreach (UITweener tween in Tweens) {
			//	アニメーションが実行中のものがあったらfalse
			if (tween.enabled) {
				ret = false;
			}
		}
		return ret;
	}

	/// <summary>
	/// トランジションインを終了
	/// </summary>
	public void finishTweenIn() {
		// Hiding the overlay removes it from view; startTweenIn activates it again for the next
		// transition.
		GUITransitionIn.gameObject.SetActive(false);
	}

	/// <summary>
	/// トランジションアウトを終了
	/// </summary>
	public void finishTweenOut() {
		GUITransitionOut.gameObject.SetActive(false);
	}

	/// <summary>
	/// コインショップを開く
	/// </summary>
	public void openCoinShop() {
		CoinShopInstance.open();
	}
	/// <summary>
	/// コインショップを閉じる
	/// </summary>
	public void closeCoinShop() {
		CoinShopInstance.close();
	}
	/// <summary>
	/// 裏スト開始時のページを記録
	/// </summary>
	/// <param name="page"></param>
	public void setBackNumberPage(int page) {
		// Kept only while moving among back-number scenes; loadScene resets it to -1 for any other
		// scene.
		BackNumberPage = page;
	}
	/// <summary>
	/// 裏スト開始時のページを取得
	/// </summary>
	public int getBackNumberPage() {
		return BackNumberPage;
	}
	/// <summary>
	/// 裏スト開始時の主人公を記録
	/// </summary>
	/// <param name="id"></param>
	public void setBackNumberPlayerId(int id) {
		BackNumberPlayerId = id;
	}
	/// <summary>
	/// 裏スト開始時の主人公を取得
	/// </summary>
	public int getBackNumberPlayerId() {
		return BackNumberPlayerId;
	}

	// Google Play リーダーボード
	public void showLeaderBoard() {
		// Google Playにログインしていないときは処理をせず終了
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) return;
		//	リーダーボードの表示
		Singletone<GooglePlayManager>.instance.showLeaderBoardsUI();
	}
	/// <summary>
	/// The score is dropped without notice when Google Play is not connected.
	/// </summary>
	public void submitLeaderBoard(string leaderBoardName, int score) {
		// Google Playにログインしていないときは処理をせず終了
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) return;
		//	スコアを追加（リーダーボードの名前、スコア）
		Singletone<GooglePlayManager>.instance.submitScore(leaderBoardName, score);
	}

	// Google Play 実績
	public void showAchievement() {
		// Google Playにログインしていないときは処理をせず終了
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) return;
		//	実績の表示
		Singletone<GooglePlayManager>.instance.showAchivmentsUI();
	}

	// Google Play イベントハンドラー関数
	private void OnAchivmentsLoaded(CEvent e) {
		Singletone<GooglePlayManager>.instance.removeEventListener("achievements_loaded", OnAchivmentsLoaded);
		
		GooglePlayResult result = e.data as GooglePlayResult;
		
		if(result.isSuccess) {
			AndroidNative.showMessage("OnAchivmentsLoaded", "Total Achivments: " + Singletone<GooglePlayManager>.instance.achievements.Count);
		} else {
			AndroidNative.showMessage("OnAchivmentsLoaded error: ", result.message);
		}
	}
	
	// Google Play イベントハンドラー関数
	private void OnAchivmentUpdated(CEvent e) {
		GooglePlayResult result = e.data as GooglePlayResult;
		AndroidNative.showMessage ("OnAchivmentUpdated ", "Id: " + result.achievementId + "\n status: "  + result.message);
	}
	
	// Google Play イベントハンドラー関数
	private void OnLeaderBoardsLoaded(CEvent e) {
		Singletone<GooglePlayManager>.instance.removeEventListener("leaderboards_loeaded", OnLeaderBoardsLoaded);
		
		GooglePlayResult result = e.data as GooglePlayResult;
		
		if(result.isSuccess) {
		} else {
			AndroidNative.showMessage("OnLeaderBoardsLoaded error: ", result.message);
		}
	}
	
	// Google Play イベントハンドラー関数
	private void OnScoreSubmited(CEvent e) {
	}
	
	// Google Play イベントハンドラー関数
	private void OnPlayerInfoLoaded(CEvent e) {
	}
	
	// Google Play イベントハンドラー関数
	private void OnPlayerDisconnected() {
	}
	
	// Google Play イベントハンドラー関数
	private void OnPlayerConnected() {
		// Requests the player data; the result arrives through the player_loaded handler
		// registered in Start.
		Singletone<GooglePlayManager>.instance.loadPlayer();
	}

	/// <summary>
	/// オブジェクトが破棄された時の処理
	/// </summary>
	void OnDestroy() {
		//	GooglePlayConnectionのイベントを登録解除
		if (!Singletone<GooglePlayConnection>.IsDestroyed) {
			// Guarded by IsDestroyed so that unregistering does not go through singletons that are
			// already destroyed.
			Singletone<GooglePlayConnection>.instance.removeEventListener("player_connected", OnPlayerConnected);
			Singletone<GooglePlayConnection>.instance.removeEventListener("player_disconnected", OnPlayerDisconnected);
		}
		//	GooglePlayManagerのイベントを登録解除
		if (!Singletone<GooglePlayManager>.IsDestroyed) {
			Singletone<GooglePlayManager>.instance.removeEventListener("achievement_updated", OnAchivmentUpdated);
			Singletone<GooglePlayManager>.instance.removeEventListener("player_loaded", OnPlayerInfoLoaded);
			Singletone<GooglePlayManager>.instance.removeEventListener("score_submited", OnScoreSubmited);
		}
	}
}
