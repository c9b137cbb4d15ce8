/*
 * Registers one builder per playable stage and builds each stage's root with looped BGM, the
 * cached light and three arrival points. Story assets and clips go on the StageManager per hero
 * only for sub-stages that have a story. Enemies are added last by BattleViews. story() builds the
 * separate page-turning story screen.
 */
using UnityEngine;

/// <summary>
/// ステージのシーン（Stage1-1〜Stage5-4、Stage6-1、StageEx）とストーリーの画面
/// </summary>
public static class StageViews
{
	private static GameObject LightPrefab;

	/// <summary>
	/// ステージの名前で登録（ステージ0はEXステージ）
	/// </summary>
	public static void register()
	{
		// Stages 1–5 get four sub-stages and stage 6 gets one, giving 21 scenes; StageEx makes 22.
		for (int s = 1; s <= 6; s++)
		{
			for (int sub = 1; sub <= (s == 6 ? 1 : 4); sub++)
			{
				// Copies taken inside the loop give each lambda its own values. Capturing s and
				// sub directly would leave every builder with the values from after the loops.
				int stageId = s, subStageId = sub;
				Engine.RegisterScene("Stage" + s + "-" + sub, () => stage(stageId, subStageId));
			}
		}
		Engine.RegisterScene("StageEx", () => stage(0, 1));
	}

	/// <summary>
	/// ステージ: StageManager、BGM用のAudioSource、ライト、出現地点、キャラクターごとのストーリー
	/// </summary>
	public static void stage(int stageId, int subStageId)
	{
		GameObject root = View.obj("Stage", null, "Stage");
		AudioSource source = root.AddComponent<AudioSource>();
		source.loop = true;
		StageManager mgr = root.AddComponent<StageManager>();
		// Stage 0 becomes "Ex"; otherwise the name looks like "3-2", which is used in clip names
		// such as "BGMBattle3-2".
		string name = stageId == 0 ? "Ex" : stageId + "-" + subStageId;
		mgr.IsExStage = stageId == 0;
		mgr.BGMBattle = View.clip("BGMBattle" + name);
		mgr.LightObj = lightPrefab();
		// 出現地点はプレイヤー（原点）を囲む3か所
		for (int i = 0; i < 3; i++)
		{
			GameObject point = View.obj("ArrivalPoint" + (i + 1), root.transform, "ArrivalPoint");
			// Rotating (0, 0, 10) by 0°, 120° and 240° about Y gives (0, 0, 10), about (8.66, 0,
			// -5) and (-8.66, 0, -5).
			point.transform.localPosition = Quaternion.Euler(0, i * 120, 0) * new Vector3(0, 0, 10);
		}
		// 戦闘前はサブステージ1、3、4とステージ6、戦闘後はサブステージ4とステージ6
		bool before = stageId == 6 || (stageId > 0 && subStageId != 2);
		bool after = stageId == 6 || (stageId > 0 && subStageId == 4);
		for (int p = 0; p < View.Heroes.Length; p++)
		{
			string n = "Player0" + (p + 1);
			string hero = View.Heroes[p];
			if (before)
			{
				// Six strings make three pages: hero, Elder, hero.
				View.set(mgr, "StoryBeforeBattle" + n, storyAsset(hero, hero, "Stage " + name + ". Here I am.", "Elder", "They are coming, " + hero + ". Be ready.", hero, "Let them come."));
				View.set(mgr, "BGMBeforeBattle" + n, View.clip("BGMStory" + name));
			}
			if (after)
			{
				View.set(mgr, "StoryAfterBattle" + n, storyAsset(hero, "Elder", "Well fought, " + hero + ".", hero, "On to the next road."));
				View.set(mgr, "BGMAfterBattle" + n, View.clip("BGMEpilogue" + name));
			}
		}
		BattleViews.enemies(mgr, stageId, subStageId);
	}

	/// <summary>
	/// ストーリー: 話者と文言の組を順にページにする（左は主人公、右は相手の画像）
	/// </summary>
	private static StoryAsset storyAsset(string hero, params string[] lines)
	{
		// Pages are lines.Length / 2, so an odd trailing string would be dropped.
		return View.asset<StoryAsset, StoryData>(lines.Length / 2, (d, i) => {
			d.SpeakerName = lines[i * 2];
			d.Message = lines[i * 2 + 1];
			// Each page gets fresh textures; the right-hand image is always "Elder", whoever
			// speaks.
			d.CharacterLeft = View.blank(hero);
			d.CharacterRight = View.blank("Elder");
		});
	}

	private static GameObject lightPrefab()
	{
		// Built once and shared by every stage scene's StageManager.
		if (LightPrefab != null) return LightPrefab;
		LightPrefab = Engine.Prefab(() => {
			GameObject go = View.obj("LightObj");
			go.AddComponent<Light>();
			go.transform.rotation = Quaternion.Euler(50, -30, 0);
			return go;
		});
		return LightPrefab;
	}

	/// <summary>
	/// ストーリーの画面: 全画面のボタンでページ送り、スキップボタン（ラベルがSkipLabel）
	/// </summary>
	public static void story()
	{
		StoryManager mgr = View.root<StoryManager>("Story", "Story");
		Transform t = mgr.transform;
		// The Next button's collider is widened to a radius of Screen.width so a tap across the
		// screen turns the page.
		View.button(t, "Next", mgr.gameObject, "nextPage").GetComponent<SphereCollider>().radius = Screen.width;
		mgr.CharacterImageLeft = View.texture(t, "CharacterLeft");
		mgr.CharacterImageRight = View.texture(t, "CharacterRight");
		mgr.NameLabel = View.label(t, "LabelName");
		mgr.MessageLabel = View.label(t, "LabelMessage");
		mgr.DoneLabel = View.label(t, "LabelDone", "Tap to go on");
		mgr.SkipLabel = View.label(t, "Skip", "Skip");
		// The Skip label is made tappable directly, so it has a collider but no click sound.
		View.tappable(mgr.SkipLabel.gameObject, mgr.gameObject, "skip");
	}
}
