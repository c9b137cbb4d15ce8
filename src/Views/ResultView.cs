/*
 * Builds the result screen. The root carries GameResultManager and gets its own MainCamera-tagged
 * camera. row() makes each caption/value line and returns the row object, handing the value label
 * back through an out parameter. The bonus row holds five labels, and bonusNames() fills a ten-row
 * name asset read by bonus id. Next and Retry buttons message the manager.
 */
using UnityEngine;

/// <summary>
/// リザルト画面: プレイ時間、倒した数、コイン、おまけボーナス、スコアの行と次へ、リトライのボタン
/// </summary>
public static class ResultView
{
	public static void gameResult()
	{
		GameResultManager mgr = View.root<GameResultManager>("GameResult");
		// Tagged MainCamera, so a lookup by that tag in this scene finds this camera.
		View.obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
		// Units are appended to counted numbers: minutes take ' and seconds take ".
		mgr.UnitMin = "'";
		mgr.UnitSec = "\"";
		mgr.UnitDestroy = " defeated";
		mgr.UnitCoin = " coins";
		mgr.UnitScore = " pts";
		mgr.ObjPlayTime = row(mgr, "PlayTime", "Time", out mgr.LabelPlayTime);
		mgr.OjbDestroy = row(mgr, "Destroy", "Defeated", out mgr.LabelDestroy);
		mgr.ObjCoin = row(mgr, "Coin", "Coins", out mgr.LabelCoin);
		// An explicit value name overrides the default "LabelOptionalBonus", so the five bonus
		// labels are numbered LabelOptionalBonus1 to 5 under one row.
		mgr.ObjOptionalBonus = row(mgr, "OptionalBonus", "Bonus", out mgr.LabelOptionalBonus1, "LabelOptionalBonus1");
		mgr.LabelOptionalBonus2 = View.label(mgr.ObjOptionalBonus.transform, "LabelOptionalBonus2");
		mgr.LabelOptionalBonus3 = View.label(mgr.ObjOptionalBonus.transform, "LabelOptionalBonus3");
		mgr.LabelOptionalBonus4 = View.label(mgr.ObjOptionalBonus.transform, "LabelOptionalBonus4");
		mgr.LabelOptionalBonus5 = View.label(mgr.ObjOptionalBonus.transform, "LabelOptionalBonus5");
		mgr.ObjScore = row(mgr, "Score", "Score", out mgr.LabelScore);
		mgr.OptionalBonusName = bonusNames();
		// CountSpeed and SoundCount are only stored here; how the manager counts up with them is
		// decided in GameResultManager.
		mgr.CountSpeed = 5.0f;
		mgr.SoundCount = View.clip("SoundCount");
		View.button(mgr.transform, "Next", mgr.gameObject, "next");
		View.button(mgr.transform, "Retry", mgr.gameObject, "retry");
	}

	/// <summary>
	/// 1行: 見出しと値のラベル（値のラベル名は既定で"Label"+行名）
	/// </summary>
	private static GameObject row(GameResultManager mgr, string name, string caption, out UILabel value, string valueName = null)
	{
		GameObject go = View.obj(name, mgr.transform);
		View.label(go.transform, "Caption" + name, caption);
		// The default value label is "Label" plus the row name, e.g. "PlayTime" gives
		// "LabelPlayTime" beside "CaptionPlayTime".
		if (valueName == null) valueName = "Label" + name;
		value = View.label(go.transform, valueName);
		return go;
	}

	/// <summary>
	/// おまけボーナス名（GameResult.OPTIONAL_BONUS_IDの順）
	/// </summary>
	private static OptionalBonusNameAsset bonusNames()
	{
		string[] names = {
			"No Damage", "No Guard", "100 Chain", "Quick Clear", "Long Haul",
			"First Strike", "Special Finish", "Boss Special Finish", "Boss No Guard", "No Bonus",
		};
		// Ten rows, one per name in order, so index 9 is "No Bonus".
		return View.asset<OptionalBonusNameAsset, OptionalBonusNameData>(names.Length, (d, i) => d.Name = names[i]);
	}
}
