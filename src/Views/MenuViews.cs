/*
 * Builds the menu scenes' objects in code. A scene-manager prefab is made once and cached. It
 * holds three BGM clips, two fade prefabs and an inactive coin-shop template, and the title scene
 * links it to TitleManager. The loader, title and character-select builders each make a UIRoot
 * with its manager script. Their buttons send named messages back to that manager.
 */
using UnityEngine;

/// <summary>
/// シーンマネージャーのプレハブとタイトル、キャラクターセレクトの画面
/// </summary>
public static class MenuViews
{
	/// <summary>
	/// Null until the first sceneManagerPrefab call, then reused by every later title load, so the
	/// tree is built only once per run.
	/// </summary>
	private static GameObject SceneManagerPrefab;

	/// <summary>
	/// シーンマネージャーのプレハブ: BGM、遷移用のフェード、コインショップ
	/// </summary>
	public static GameObject sceneManagerPrefab()
	{
		// Every call after the first returns the same object, so changes made to the prefab by one
		// scene are seen by the next.
		if (SceneManagerPrefab != null) return SceneManagerPrefab;
		SceneManagerPrefab = Engine.Prefab(() => {
			GameObject root = View.obj("SceneManager", null, "SceneManager");
			AudioSource source = root.AddComponent<AudioSource>();
			SceneManager mgr = root.AddComponent<SceneManager>();
			mgr.BGMMenu = View.clip("BGMMenu");
			mgr.BGMJingle = View.clip("BGMJingle");
			mgr.BGMCredit = View.clip("BGMCredit");
			// The AudioSource starts on the menu clip, looped and set to play on awake. Any
			// instance of the prefab therefore begins with menu music.
			source.clip = mgr.BGMMenu;
			source.loop = true;
			source.playOnAwake = true;
			// Both fades come from transition(), with alpha going 0→1 for In and 1→0 for Out. Each
			// call builds a separate prefab.
			mgr.GUITransitionInPrefab = transition("GUITransitionIn", 0.0f, 1.0f);
			mgr.GUITransitionOutPrefab = transition("GUITransitionOut", 1.0f, 0.0f);
			// コインショップはシーンマネージャーの子の雛形から作られ、ボタンはシーンマネージャーへ送る
			GameObject coinShop = View.obj("CoinShopPrefab", root.transform);
			coinShop.AddComponent<UIRoot>();
			CoinShop shop = coinShop.AddComponent<CoinShop>();
			// The button messages the SceneManager root, not the CoinShop component, so
			// openCoinShop and closeCoinShop must be methods found on root.
			View.button(coinShop.transform, "CoinShop", root, "openCoinShop");
			shop.Window = View.obj("CoinShopWindow", coinShop.transform);
			View.label(shop.Window.transform, "LabelCoinShop", "Coin Shop");
			View.button(shop.Window.transform, "CloseCoinShop", root, "closeCoinShop");
			// The window and its parent both start inactive. Activating the template alone still
			// leaves the window hidden until it is switched on itself.
			shop.Window.SetActive(false);
			coinShop.SetActive(false);
			mgr.CoinShopPrefab = coinShop;
			return root;
		});
		return SceneManagerPrefab;
	}

	/// <summary>
	/// 遷移用のフェード（フェードインの終了はTransitionRecieverへ）
	/// </summary>
	private static GameObject transition(string name, float from, float to)
	{
		// Not cached here; sceneManagerPrefab's cache is what keeps this to two builds per run.
		return Engine.Prefab(() => {
			GameObject root = View.obj(name);
			root.AddComponent<UIRoot>();
			TransitionReciever reciever = root.AddComponent<TransitionReciever>();
			UITexture fade = View.texture(root.transform, "Fade");
			// View.fade leaves the 0.3 s tween disabled until something enables it. When it
			// finishes, it messages the TransitionReciever on this same root.
			View.fade(fade.gameObject, 0.3f, from, to, reciever.gameObject, "OnTransitionComplete");
			return root;
		});
	}

	/// <summary>
	/// 最初のシーン: 拡張ファイルを確認してからタイトルへ
	/// </summary>
	public static void loader()
	{
		// View.root adds a UIRoot before SceneLoader, and the three widgets become children of
		// that root.
		SceneLoader loader = View.root<SceneLoader>("Loader");
		loader.LabelMessage = View.label(loader.transform, "LabelMessage");
		loader.LabelProgress = View.label(loader.transform, "LabelProgress");
		loader.TextureLoading = View.texture(loader.transform, "TextureLoading");
		loader.MessageLoading = "Loading...";
		loader.MessageErrorNetowork = "Network error. Please check the connection and start again.";
		loader.MessageErrorStrageNotAvailable = "Storage is not available.";
	}

	public static void title()
	{
		TitleManager mgr = View.root<TitleManager>("Title");
		// The title screen gets the cached prefab, not a copy made here.
		mgr.SceneManagerObj = sceneManagerPrefab();
		View.button(mgr.transform, "Start", mgr.gameObject, "startGame");
		View.button(mgr.transform, "Setting", mgr.gameObject, "changeSceneSetting");
		View.button(mgr.transform, "Memory", mgr.gameObject, "changeSceneMemory");
		View.button(mgr.transform, "Help", mgr.gameObject, "changeSceneHelp");
	}

	public static void characterSelect()
	{
		CharacterSelectManager mgr = View.root<CharacterSelectManager>("CharacterSelect");
		mgr.LabelGrade1 = View.label(mgr.transform, "LabelGrade1");
		mgr.LabelGrade2 = View.label(mgr.transform, "LabelGrade2");
		mgr.LabelGrade3 = View.label(mgr.transform, "LabelGrade3");
		// Each player button sends its own method name (choicePlayer01–03) rather than one method
		// with an argument.
		View.button(mgr.transform, "Player1", mgr.gameObject, "choicePlayer01");
		View.button(mgr.transform, "Player2", mgr.gameObject, "choicePlayer02");
		View.button(mgr.transform, "Player3", mgr.gameObject, "choicePlayer03");
		View.button(mgr.transform, "Back", mgr.gameObject, "back");
	}
}
