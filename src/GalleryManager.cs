using UnityEngine;

/// <summary>
/// Character gallery: cycles through character prefabs, skips locked entries, and rotates the model
/// by horizontal swipes.
/// </summary>
public class GalleryManager : MonoBehaviour {
	#region 定数宣言
	private SaveDataManager Save;						//	セーブデータ
	private SceneManager SceneMgr;						//	シーンマネージャー
	public GalleryAsset Gallery;
	public GameObject[] Characters;					//	キャラクターアセット
	private int Index;									//	インデックス
	public Camera CameraMainGUI;
	public GameObject CharacterDisplay;
	public UILabel LabelName;
	public UILabel LabelMessage;
	private GameObject Character;
	private Vector2 PrevTouchPosition;					//	フリック処理の移動量を算出
	private float RotateSpeed = 360;					//	回転速度
	#endregion
	#region 初期化〜更新
	/// <summary>
	/// 初期化
	/// </summary>
	void Start () {
		//	インデックスを初期化
		Index = 0;
		Save = SaveDataManager.getInstance();
		Save.Load();
		SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
		setCharacter();
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update () {
		//	画面をタッチしている時だけ判定
		if (Input.touchCount > 0) {
			//	GUIをタッチしていなかったら各種処理を実行
			if (!checkIsTapGUI(Input.GetTouch(0).position)) {
				//	フリックしている時だけ回転させる
				Vector2 area = flickMovement();
				if (Mathf.Abs(area.x) > 10.0f) {
					// Only the sign of the swipe is used, so the spin is a fixed 360 degrees per
					// second in the opposite direction of the swipe.
					Character.transform.Rotate(UnityEngine.Vector3.up * (Mathf.Abs(area.x) / -area.x) * Time.deltaTime * RotateSpeed);
				}
			}
		}
	}
	#endregion
	private void setCharacter() {
		if (Character != null) DestroyImmediate(Character);
		// Entries 0 and 1 are swapped when shown, so index 0 displays Characters[1] and its
		// Gallery data.
		int ind = Index;
		if (ind == 0) {
			ind = 1;
		}
		else if (ind == 1) {
			ind = 0;
		}
		Character = Instantiate(Characters[ind]) as GameObject;
		Character.transform.parent = CharacterDisplay.transform;
		Character.transform.localPosition = Vector3.zero;
		LabelName.text = Gallery.Data[ind].Name;
		LabelMessage.text = Gallery.Data[ind].Message;
	}
	#region イベント関数
	/// <summary>
	/// 次
	/// </summary>
	public void next() {
		Index += 1;
		//	未クリア時はスキップ
		if (Index == 3 && 										//	Index == 3 かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(1,1,4)) == 0 &&			//	カレンクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(2,1,4)) == 0 &&			//	ムルナクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(3,1,4)) == 0)			//	リュウクリアしてない　なら
			Index += 1;
		//	未クリア時はスキップ
		if (Index == 4 && 										//	Index == 4 かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(1,2,4)) == 0 &&			//	カレンクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(2,2,4)) == 0 &&			//	ムルナクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(3,2,4)) == 0)			//	リュウクリアしてない　なら
			Index += 1;
		//	未クリア時はスキップ
		if (Index == 5 && 										//	Index == 5 かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(1,3,4)) == 0 &&			//	カレンクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(2,3,4)) == 0 &&			//	ムルナクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(3,3,4)) == 0)			//	リュウクリアしてない　なら
			Index += 1;
		//	未クリア時はスキップ
		if (Index == 6 && 										//	Index == 6 かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(1,4,4)) == 0 &&			//	カレンクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(2,4,4)) == 0 &&			//	ムルナクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(3,4,4)) == 0)			//	リュウクリアしてない　なら
			Index += 1;
		//	未クリア時はスキップ
		if (Index == 7 && 										//	Index == 7 かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(1,5,4)) == 0 &&			//	カレンクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(2,5,4)) == 0 &&			//	ムルナクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(3,5,4)) == 0)			//	リュウクリアしてない　なら
			Index += 1;
		//	未クリア時はスキップ
		if (Index == 8 && 										//	Index == 8 かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(1,6,1)) == 0 &&			//	カレンクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(2,6,1)) == 0 &&			//	ムルナクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(3,6,1)) == 0)			//	リュウクリアしてない　なら
			Index += 1;
		//	インデックスが範囲外なら先頭へ
		if (Index >= Characters.Length)
			Index = 0;
		//	更新
		setCharacter();
	}
	/// <summary>
	/// 前
	/// </summary>
	public void prev() {
		// Wraps before the locked checks, so backward steps go down from the end; the checks run
		// in descending order.
		Index-=1;
		//	インデックスが範囲外なら末尾へ
		if (Index < 0)
			Index = Characters.Length -1;
		//	未クリア時はスキップ
		if (Index == 8 && 										//	Index == 8 かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(1,6,1)) == 0 &&			//	カレンクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(2,6,1)) == 0 &&			//	ムルナクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(3,6,1)) == 0)			//	リュウクリアしてない　なら
			Index -= 1;
		//	未クリア時はスキップ
		if (Index == 7 && 										//	Index == 7 かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(1,5,4)) == 0 &&			//	カレンクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(2,5,4)) == 0 &&			//	ムルナクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(3,5,4)) == 0)			//	リュウクリアしてない　なら
			Index -= 1;
		//	未クリア時はスキップ
		if (Index == 6 && 										//	Index == 6 かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(1,4,4)) == 0 &&			//	カレンクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(2,4,4)) == 0 &&			//	ムルナクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(3,4,4)) == 0)			//	リュウクリアしてない　なら
			Index -= 1;
		//	未クリア時はスキップ
		if (Index == 5 && 										//	Index == 5 かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(1,3,4)) == 0 &&			//	カレンクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(2,3,4)) == 0 &&			//	ムルナクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(3,3,4)) == 0)			//	リュウクリアしてない　なら
			Index -= 1;
		//	未クリア時はスキップ
		if (Index == 4 && 										//	Index == 4 かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(1,2,4)) == 0 &&			//	カレンクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(2,2,4)) == 0 &&			//	ムルナクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(3,2,4)) == 0)			//	リュウクリアしてない　なら
			Index -= 1;
		//	未クリア時はスキップ
		if (Index == 3 && 										//	Index == 3 かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(1,1,4)) == 0 &&			//	カレンクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(2,1,4)) == 0 &&			//	ムルナクリアしてない かつ
			Save.getDataAsInt(Save.getKeyIsClearStage(3,1,4)) == 0)			//	リュウクリアしてない　なら
			Index -= 1;
		//	更新
		setCharacter();
	}

	public void back() {
		SceneMgr.changeScene(SceneManager.SCENE.MEMORY, false);
	}
	#endregion
	#region 共通関数
	/// <summary>
	/// フリック
	/// </summary>
	public Vector2 flickMovement() {
		// Returns touch movement in pixels per second. On the first frame of a touch the result is
		// zero because the start position is recorded first.
		Vector2 move = Vector2.zero;
		
		if(Input.touchCount == 0){
			
			return move;
			
		}
		
		if( Input.GetTouch(0).phase == TouchPhase.Began){
			PrevTouchPosition = Input.GetTouch(0).position ;
		}
		
		move = (Input.GetTouch(0).position - PrevTouchPosition)/Time.deltaTime;
		PrevTouchPosition = Input.GetTouch(0).position ;
		return move;
	}
	
	/// <summary>
	/// GUIタップ判定
	/// </summary>
	public bool checkIsTapGUI(Vector3 position) {
		RaycastHit hit;
		// Casts up to 100 units on the GUI layer only, so gallery buttons do not also rotate the
		// model.
		if (Physics.Raycast(CameraMainGUI.ScreenPointToRay(position), out hit, 100, 1 << LayerMask.NameToLayer("GUI"))) {
			return true;
		}
		else {
			return false;
		}
	}
	#endregion
}
