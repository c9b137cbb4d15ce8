/*
 * Builds the stage-select scene. It creates seven stage textures with labels and thumbnail fields,
 * one title and name set per hero, and sub-stage name assets. A fading sub-stage window offers
 * four sub-stages, a badge, and start/cancel. A popup shows messages from an indexed asset. Most
 * manager fields are set by name through View.set, so each built name must match a field of
 * StageSelectManager.
 */
using UnityEngine;

/// <summary>
/// ステージセレクトの画面: ステージのボタン、サブステージのウィンドウ、ポップアップ
/// </summary>
public static class StageSelectView
{
	// ステージ0がEX、1から6が通常ステージ
	private static readonly string[] Ids = { "Ex", "01", "02", "03", "04", "05", "06" };
	/// <summary>
	/// Indexed like Ids, so Places[0] "Moon Gate" is the Ex stage and Places[6] is stage 6.
	/// </summary>
	private static readonly string[] Places = { "Moon Gate", "Rice Field", "Old Port", "Bamboo Wood", "Snow Pass", "Castle Town", "Dark Keep" };
	/// <summary>
	/// Order matters: the manager picks a popup message by its index in this array.
	/// </summary>
	private static readonly string[] PopUps = {
		"A new stage is open.",
		"Something new is open.",
		"Stage 5 is cleared. The others still have to clear it.",
		"All three cleared stage 5. Stage 6 is open.",
		"Ren cleared the last stage!",
		"Aki cleared the last stage!",
		"Sora cleared the last stage!",
	};

	public static void stageSelect()
	{
		StageSelectManager mgr = View.root<StageSelectManager>("StageSelect");
		GameObject target = mgr.gameObject;
		// ステージのボタン（テクスチャ）と見出し、データ
		mgr.StageTitle = View.asset<StageTitleAsset, StageTitleData>(Places.Length, (d, i) => d.Title = Places[i]);
		mgr.TextureStageNotOpen = View.blank("NotOpenStage");
		// n runs 1 to 7 and i = n % 7, so objects are made for 01 through 06 first and Ex (i = 0)
		// last.
		for (int n = 1; n <= Ids.Length; n++)
		{
			int i = n % Ids.Length;
			UITexture stage = View.texture(mgr.transform, "Stage" + Ids[i]);
			View.tappable(stage.gameObject, target, "selectStage" + Ids[i]);
			// View.set looks up a public field by exact name, e.g. "TextureStage01". A name the
			// manager lacks throws when the scene is built.
			View.set(mgr, "TextureStage" + Ids[i], stage);
			View.set(mgr, "LabelStage" + Ids[i], View.label(stage.transform, "LabelStage" + Ids[i]));
			// "Sumbnail" is spelled as the manager's field names are.
			View.set(mgr, "TextureSumbnailStage" + Ids[i], View.blank("SumbnailStage" + Ids[i]));
		}
		for (int p = 0; p < View.Heroes.Length; p++)
		{
			string hero = View.Heroes[p];
			// Hero p fills StageNameP0(p+1) with seven names, e.g. "Ren: Rice Field" at index 1.
			View.set(mgr, "StageNameP0" + (p + 1), View.asset<StageNameAsset, StageNameData>(Places.Length, (d, i) => d.Name = hero + ": " + Places[i]));
			for (int s = 0; s < Ids.Length; s++)
			{
				// ステージ1から5はサブステージ4つ、6とEXは1つ
				string prefix = Places[s] + " " + (s == 0 ? "Ex" : s.ToString()) + "-";
				// Field names join hero and stage, e.g. "SubStageNameP02Stage03" for Aki's stage
				// 3.
				View.set(mgr, "SubStageNameP0" + (p + 1) + "Stage" + Ids[s], View.asset<SubStageNameAsset, SubStageNameData>(s >= 1 && s <= 5 ? 4 : 1, (d, k) => d.Name = prefix + (k + 1)));
			}
		}
		mgr.LabelMeshi = View.label(mgr.transform, "LabelMeshi");
		mgr.LabelSake = View.label(mgr.transform, "LabelSake");
		View.button(mgr.transform, "Back", target, "back");
		View.button(mgr.transform, "Shop", target, "changeSceneShop");
		View.button(mgr.transform, "Leaderboard", target, "openLeaderboard");
		View.button(mgr.transform, "Achievement", target, "openAchievement");

		// サブステージのウィンドウ（フェードの終了でfinishTweenSubStage01）
		GameObject window = View.obj("SubWindow");
		mgr.SubWindow = window.AddComponent<UIRoot>();
		// This fade starts disabled, unlike the popup's, so the window only fades in when the
		// manager enables it.
		View.fade(window, 0.3f, 0.0f, 1.0f, target, "finishTweenSubStage01");
		mgr.LabelStageHeader = View.label(window.transform, "LabelStageHeader");
		mgr.LabelStageName = View.label(window.transform, "LabelStageName");
		mgr.LabelBestScore = View.label(window.transform, "LabelBestScore");
		mgr.TextureSumbnail = View.texture(window.transform, "Sumbnail");
		mgr.TextureSubStageOpen = View.blank("SubStageOpen");
		mgr.TextureSubStageNotOpen = View.blank("NotOpenSubStage");
		// All four sub-stage textures are always made and share the TextureSubStageOpen image,
		// even for stages with one sub-stage.
		for (int k = 1; k <= 4; k++)
		{
			UITexture sub = View.texture(window.transform, "SubStage0" + k, mgr.TextureSubStageOpen);
			View.tappable(sub.gameObject, target, "selectSubStage0" + k);
			View.set(mgr, "TextureSubStage0" + k, sub);
			View.set(mgr, "LabelSubStage0" + k, View.label(sub.transform, "LabelSubStage0" + k));
		}
		// 勲章（ラベルはテクスチャと一緒に隠れる）
		mgr.TextureBadge = View.texture(window.transform, "Badge");
		mgr.LabelBadge = View.label(mgr.TextureBadge.transform, "LabelBadge");
		mgr.TitleBadgeGold = "Gold";
		mgr.TitleBadgeSilver = "Silver";
		mgr.TitleBadgeBronze = "Bronze";
		mgr.TextureGradeGold = View.blank("GradeGold");
		mgr.TextureGradeSilver = View.blank("GradeSilver");
		mgr.TextureGradeBronze = View.blank("GradeBronze");
		View.button(window.transform, "Start", target, "startGame");
		View.button(window.transform, "Cancel", target, "cancel");

		// ポップアップ（開くフェードは表示と同時に再生、閉じるフェードの終了でturnOffPopDone）
		GameObject popUp = View.obj("PopUp");
		mgr.PopUp = popUp.AddComponent<UIRoot>();
		// Passing true enables the tween from the start, so it runs as soon as the scene begins.
		View.fade(popUp, 0.3f, 0.0f, 1.0f, target, "turnOffPopDone", true);
		mgr.LabelPopUpMessage = View.label(popUp.transform, "LabelPopUpMessage");
		// Seven rows, in the order of PopUps.
		mgr.PopUpMessage = View.asset<PopUpAsset, PopUpData>(PopUps.Length, (d, i) => d.Message = PopUps[i]);
		View.button(popUp.transform, "ClosePopUp", target, "turnOffPopUp");
	}
}
