/*
 * Builds the gallery and back-number screens in code. gallery fills a GalleryAsset from the
 * Entries table, makes one animated model prefab per row that all share a single two-state
 * controller, and places three buttons from screen coordinates. backNumber creates eight tappable
 * rows linked back to the manager, fills the story and sub-story titles, and adds page and player
 * buttons whose messages name manager methods.
 */
using UnityEngine;

/// <summary>
/// メモリーのギャラリーと裏ストの画面
/// </summary>
public static class GalleryViews
{
	/// <summary>
	/// ギャラリー: 主人公3人、ステージ1〜5のボス、最後のボスの順（3番以降はクリアで開く）
	/// </summary>
	private static readonly string[,] Entries = {
		{ View.Heroes[0], "A swordswoman who never leaves a friend behind." },
		{ View.Heroes[1], "A quiet mage who reads the wind." },
		{ View.Heroes[2], "A spearman with a loud laugh and a louder stomach." },
		{ "Stone Knight", "Guards the old road. Slow, but very hard." },
		{ "Marsh Witch", "Sings in the fog to lead travelers astray." },
		{ "Sky Serpent", "Coils around the tallest tower in the land." },
		{ "Iron Giant", "Built for a war that ended long ago." },
		{ "Shadow King", "Rules the dark castle from an empty throne." },
		{ "The Last One", "Waits at the end of the longest night." },
	};

	/// <summary>
	/// ギャラリー: キャラクターのモデル（空）、表示位置、名前と説明、GUIカメラで判定するボタン
	/// </summary>
	public static void gallery()
	{
		// View.root creates the manager object; everything else here hangs beneath its transform.
		GalleryManager mgr = View.root<GalleryManager>("Gallery");
		// Row i of Entries becomes asset entry i and model "GalleryModel(i+1)", so names and
		// models stay aligned by index.
		mgr.Gallery = View.asset<GalleryAsset, GalleryData>(Entries.GetLength(0), (d, i) => {
			d.Name = Entries[i, 0];
			d.Message = Entries[i, 1];
		});
		mgr.Characters = new GameObject[Entries.GetLength(0)];
		// All models share this one controller instance.
		RuntimeAnimatorController arrive = arriveController();
		for (int i = 0; i < Entries.GetLength(0); i++) {
			mgr.Characters[i] = model("GalleryModel" + (i + 1), arrive);
		}
		mgr.CharacterDisplay = View.obj("CharacterDisplay", mgr.transform);
		mgr.LabelName = View.label(mgr.transform, "LabelName");
		mgr.LabelMessage = View.label(mgr.transform, "LabelMessage");
		// GUIカメラ: 正射影で1画面ポイントが1単位、ボタンは画面の位置に置く
		mgr.CameraMainGUI = View.guiCamera(mgr.transform, "CameraGUI", new Vector3(0, 0, -10));
		mgr.CameraMainGUI.gameObject.layer = LayerMask.NameToLayer("GUI");
		guiButton(mgr, "Prev", "prev", 80, 320);
		guiButton(mgr, "Next", "next", 880, 320);
		guiButton(mgr, "Back", "back", 80, 580);
	}

	/// <summary>
	/// 画面の位置(x, y)に置くボタン（半径40ポイント）
	/// </summary>
	private static void guiButton(GalleryManager mgr, string name, string function, float x, float y)
	{
		GameObject button = View.button(mgr.transform, name, mgr.gameObject, function);
		// Converts screen coordinates to offsets from the screen centre: on a 960x640 screen
		// (80,580) becomes (-400,260). The screen size is read once, when the view is built.
		button.transform.localPosition = new Vector3(x - Screen.width / 2.0f, y - Screen.height / 2.0f, 0);
		// Needs View.button to have added a SphereCollider.
		button.GetComponent<SphereCollider>().radius = 40;
	}

	/// <summary>
	/// 空のモデル: 登場アニメーション（Arriveで待機から登場へ）
	/// </summary>
	private static GameObject model(string name, RuntimeAnimatorController controller)
	{
		return Engine.Prefab(() => {
			GameObject go = View.obj(name);
			go.AddComponent<GalleryCharacter>();
			go.AddComponent<Animator>().runtimeAnimatorController = controller;
			return go;
		});
	}

	private static RuntimeAnimatorController arriveController()
	{
		RuntimeAnimatorController controller = new RuntimeAnimatorController();
		// Wait loops until Arrive is set; the 1.5 s Arrive state has no outgoing transition.
		controller.states.Add(new AnimatorState { name = "Wait", loop = true });
		controller.states.Add(new AnimatorState { name = "Arrive", length = 1.5f });
		AnimatorTransition toArrive = new AnimatorTransition { from = "Wait", to = "Arrive" };
		toArrive.conditions.Add(new AnimatorCondition { parameter = "Arrive", mode = AnimatorConditionMode.If });
		controller.transitions.Add(toArrive);
		return controller;
	}

	/// <summary>
	/// 裏スト: 1ページ8行（ラベル、コライダー、タップでplayStory）、ページ送り、主人公の切り替え
	/// </summary>
	public static void backNumber()
	{
		BackNumberManager mgr = View.root<BackNumberManager>("BackNumber");
		// Eight rows per page, handed to the manager through eight separate fields below.
		BackNumberElement[] rows = new BackNumberElement[8];
		for (int i = 0; i < rows.Length; i++) {
			// Names run BackNumberElem01 to BackNumberElem08; the fixed "0" prefix holds only for
			// up to nine rows.
			GameObject row = View.label(mgr.transform, "BackNumberElem0" + (i + 1)).gameObject;
			rows[i] = row.AddComponent<BackNumberElement>();
			rows[i].BackNumberMgr = mgr;
			// Each row is its own tap target, so playStory goes to the row object, not to the
			// manager.
			View.tappable(row, row, "playStory");
		}
		mgr.BackNumberElem01 = rows[0]; mgr.BackNumberElem02 = rows[1]; mgr.BackNumberElem03 = rows[2]; mgr.BackNumberElem04 = rows[3];
		mgr.BackNumberElem05 = rows[4]; mgr.BackNumberElem06 = rows[5]; mgr.BackNumberElem07 = rows[6]; mgr.BackNumberElem08 = rows[7];
		mgr.StoryName01 = "The Old Road";
		mgr.StoryName02 = "Crossing the Marsh";
		mgr.StoryName03 = "Into the Sky";
		mgr.StoryName04 = "The Iron Fort";
		mgr.StoryName05 = "The Dark Castle";
		mgr.StoryName06 = "The Last Night";
		// Each suffix starts with " - " or a space so it can be appended straight to a story name.
		mgr.SubStoryName01 = " - Part 1";
		mgr.SubStoryName02 = " - Part 2";
		mgr.SubStoryName03 = " - Part 3";
		mgr.SubStoryName04 = " - Aftermath";
		mgr.StoryNameNotOpen = "- Not open yet -";
		// Fills HeaderNamePlayer01 to HeaderNamePlayer03 by field name through View.set.
		for (int p = 1; p <= 3; p++) View.set(mgr, "HeaderNamePlayer0" + p, View.Heroes[p - 1] + "'s Stories");
		mgr.LabelHeader = View.label(mgr.transform, "LabelHeader");
		mgr.LabelPage = View.label(mgr.transform, "LabelPage");
		mgr.PrevPage = View.button(mgr.transform, "PrevPage", mgr.gameObject, "prevPage");
		mgr.NextPage = View.button(mgr.transform, "NextPage", mgr.gameObject, "nextPage");
		// Buttons Player1 to Player3 send changePlayer01 to changePlayer03.
		for (int i = 1; i <= 3; i++) View.button(mgr.transform, "Player" + i, mgr.gameObject, "changePlayer0" + i);
		View.button(mgr.transform, "Back", mgr.gameObject, "back");
	}
}
