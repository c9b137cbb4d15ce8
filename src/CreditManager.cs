/*
 * Runs the credits screen. Start loads save data and hides the skip texture until the credits have
 * been watched once; creditDone stores that flag and the finish time. Update counts time and, 20
 * seconds after creditDone, calls changeNextScene.
 */
using UnityEngine;

public class CreditManager : MonoBehaviour {
	private SceneManager SceneMgr;
	private SaveDataManager Save;
	public UITexture TextureSkip;
	private float CurrentTime;		//	現在の時間
	private float CreditDoneTime;	//	最後まで表示された
	#region 初期化〜更新
	/// <summary>
	/// 初期化
	/// </summary>
	void Start () {
		//	シーン管理者の取得
		SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
		//	セーブの取得
		Save = SaveDataManager.getInstance();
		Save.Load();
		//	一度もクレジットを見ていない場合はスキップを隠す
		if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_WATCH_CREDIT) == 0) {
			TextureSkip.gameObject.SetActive(false);
		}
		//	時間関連の初期化
		CurrentTime = 0.0f;
		CreditDoneTime = 0.0f;
	}
	/// <summary>
	/// 更新
	/// </summary>
	void Update () {
		//	最後まで表示したら数秒後に自動遷移
		if (CreditDoneTime > 0.0f && CurrentTime > CreditDoneTime + 20.0f) {
			changeNextScene();
		}
		//	時間を更新
		CurrentTime += Time.deltaTime;
	}
	#endregion
	#region イベント関数
	/// <summary>
	/// クレジットが終了した
	/// </summary>
	public void creditDone() {
		if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_WATCH_CREDIT) == 0) {
			Save.setData(SaveDataManager.SAVE_KEY.IS_WATCH_CREDIT, 1);
			Save.Save();
		}
		// CreditDoneTime stays 0 until this runs, and Update only auto-advances once it is above
		// 0.
		CreditDoneTime = CurrentTime;
	}
	/// <summary>
	/// 遷移した
	/// </summary>
	public void changeNextScene() {
		// Update keeps calling this every frame after the deadline. SceneManager.changeScene
		// ignores calls while a transition is underway, so only the first call takes effect.
		// CREDIT_BACK_NUMBER and every other scene go to MEMORY.
		if (SceneMgr.getScene() == SceneManager.SCENE.CREDIT) {
			SceneMgr.changeScene(SceneManager.SCENE.GAME_RESULT);
		} else {
			SceneMgr.changeScene(SceneManager.SCENE.MEMORY);
		}
	}
	#endregion
}
