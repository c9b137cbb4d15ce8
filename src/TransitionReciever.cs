using UnityEngine;

/// <summary>
/// 遷移終了判定
/// </summary>
public class TransitionReciever : MonoBehaviour {
	public bool IsDone;

	/// <summary>
	/// 初期化
	/// </summary>
	void Start () {
		//	遷移終了フラグ
		IsDone = false;
	}
	
	/// <summary>
	/// 更新処理
	/// </summary>
	void Update () {
	}

	/// <summary>
	/// 遷移が終了したときの処理
	/// </summary>
	public void OnTransitionComplete() {
		IsDone = true;
	}
}
