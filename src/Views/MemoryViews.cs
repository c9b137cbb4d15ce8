/*
 * Builds five menu screens in code; each creates its manager with View.root and wires buttons
 * whose message names are methods on that manager. Labels that show settings are children of their
 * buttons. help sizes its asset and page labels from one string list, and credit scrolls a label
 * column with a tween that tells the manager when it is done.
 */
using UnityEngine;

/// <summary>
/// 設定、メモリー、ステイタス、ヘルプ、クレジットの画面
/// </summary>
public static class MemoryViews
{
	public static void setting()
	{
		SettingManager mgr = View.root<SettingManager>("Setting");
		mgr.TextOn = "On";
		mgr.TextOff = "Off";
		// Order matches the difficulty values 0 to 2 that SettingManager stores and uses as
		// indices.
		mgr.TextDifficulty = new[] { "Easy", "Normal", "Hard" };
		// Each label is a child of its button, so the displayed value sits on the control that
		// changes it.
		mgr.LabelSound = View.label(View.button(mgr.transform, "Sound", mgr.gameObject, "toggleSound").transform, "LabelSound");
		mgr.LabelVibration = View.label(View.button(mgr.transform, "Vibration", mgr.gameObject, "toggleVibration").transform, "LabelVibration");
		mgr.LabelDifficulty = View.label(View.button(mgr.transform, "Difficulty", mgr.gameObject, "changeDifficulty").transform, "LabelDifficulty");
		View.button(mgr.transform, "Back", mgr.gameObject, "back");
	}

	public static void memory()
	{
		MemoryManager mgr = View.root<MemoryManager>("Memory");
		// Message names must match MemoryManager's public method names exactly.
		View.button(mgr.transform, "Status", mgr.gameObject, "changeSceneStatus");
		View.button(mgr.transform, "Gallery", mgr.gameObject, "changeSceneGallery");
		View.button(mgr.transform, "BackNumber", mgr.gameObject, "changeSceneBackNumber");
		View.button(mgr.transform, "Credit", mgr.gameObject, "changeSceneCredit");
		View.button(mgr.transform, "Back", mgr.gameObject, "back");
	}

	public static void status()
	{
		StatusManager mgr = View.root<StatusManager>("Status");
		// These units are appended to numbers; the hour and minute units keep a trailing space
		// before the next value.
		mgr.UnitH = "h ";
		mgr.UnitM = "m ";
		mgr.UnitS = "s";
		mgr.UnitDestroy = " defeated";
		mgr.UnitCoin = " coins";
		mgr.UnitScore = " pts";
		mgr.LabelPlayTime = View.label(mgr.transform, "LabelPlayTime");
		mgr.LabelDestroy = View.label(mgr.transform, "LabelDestroy");
		mgr.LabelCoin = View.label(mgr.transform, "LabelCoin");
		mgr.LabelScore = View.label(mgr.transform, "LabelScore");
		View.button(mgr.transform, "Back", mgr.gameObject, "back");
	}

	/// <summary>
	/// ヘルプ: 各ページにラベル1つ、文言はHelpAssetから
	/// </summary>
	public static void help()
	{
		string[] messages = { "Tap a button to attack.", "Swipe to move and dodge.", "Spend coins in the shop on new weapons." };
		HelpManager mgr = View.root<HelpManager>("Help");
		// Page labels, asset entries and page count all come from messages.Length, so they stay
		// aligned by index.
		mgr.HelpMessage = View.asset<HelpAsset, HelpData>(messages.Length, (d, i) => d.Message = messages[i]);
		mgr.Pages = new GameObject[messages.Length];
		for (int i = 0; i < messages.Length; i++)
		{
			// Labels are named Page1 to Page3; their text is not set here.
			mgr.Pages[i] = View.label(mgr.transform, "Page" + (i + 1)).gameObject;
		}
		mgr.LabelPage = View.label(mgr.transform, "LabelPage");
		mgr.NextButton = View.button(mgr.transform, "Next", mgr.gameObject, "nextPage");
		mgr.PrevButton = View.button(mgr.transform, "Prev", mgr.gameObject, "prevPage");
		View.button(mgr.transform, "Back", mgr.gameObject, "back");
	}

	/// <summary>
	/// クレジット: BGMCreditをループ再生、流れ終わるとcreditDone、スキップはchangeNextScene
	/// </summary>
	public static void credit()
	{
		CreditManager mgr = View.root<CreditManager>("Credit");
		AudioSource music = mgr.gameObject.AddComponent<AudioSource>();
		// Reads the BGMCredit clip from the SceneManager prefab.
		music.clip = MenuViews.sceneManagerPrefab().GetComponent<SceneManager>().BGMCredit;
		music.loop = true;
		// With loop and playOnAwake the credit music starts when the object wakes and repeats.
		music.playOnAwake = true;
		mgr.TextureSkip = View.texture(mgr.transform, "Skip");
		// Tapping Skip sends changeNextScene to the manager.
		View.tappable(mgr.TextureSkip.gameObject, mgr.gameObject, "changeNextScene");
		GameObject roll = View.obj("CreditRoll", mgr.transform);
		string[] lines = { "Staff", "Planning: The Team", "Program: The Team", "Art: The Team", "Music: The Team", "Thank you for playing" };
		for (int i = 0; i < lines.Length; i++) View.label(roll.transform, "Credit" + (i + 1), lines[i]);
		TweenPosition tween = roll.AddComponent<TweenPosition>();
		// The roll moves from y = -640 to 640 over 10 s, 128 units per second, and then creditDone
		// is sent to the manager.
		tween.from = new Vector3(0.0f, -640.0f, 0.0f);
		tween.to = new Vector3(0.0f, 640.0f, 0.0f);
		tween.duration = 10.0f;
		tween.eventReceiver = mgr.gameObject;
		tween.callWhenFinished = "creditDone";
	}
}
