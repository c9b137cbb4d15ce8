using UnityEngine;

/// <summary>
/// コインショップ: SceneManagerがCoinShopPrefabから作り、openとcloseでウィンドウを出し入れする
/// </summary>
public class CoinShop : MonoBehaviour {
	public GameObject Window;	//	ウィンドウ

	/// <summary>
	/// ウィンドウを表示
	/// </summary>
	public void open() {
		Window.SetActive(true);
	}

	/// <summary>
	/// ウィンドウを隠す
	/// </summary>
	public void close() {
		Window.SetActive(false);
	}
}
