/*
 * Fills GameResult's static fields with a won battle, opens the result screen through SceneManager
 * and checks how that screen shows the result. The rows appear one after another with count sounds
 * and the bonus names appear in turn. Next and Retry do nothing until the counting is over; after
 * that they lead to stage select or back into the same stage.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Bonus = GameResult.OPTIONAL_BONUS_ID;

public class ResultTests : Play
{
	private static readonly string[] Rows = { "PlayTime", "Destroy", "Coin", "OptionalBonus", "Score" };

	/// <summary>A won battle's result, then the change to the result screen from the title.</summary>
	private SceneManager showResult(params Bonus[] bonuses)
	{
		GameResult.StageId = 2;
		GameResult.SubStageId = 3;
		GameResult.PlayTime = 125.5f;
		GameResult.DestroyCount = 42;
		GameResult.Coin = 30;
		GameResult.Score = 5000;
		GameResult.PrevBestScore = 3000;
		// Unused bonus slots get -1, so a single bonus gives ids of {bonus, -1, -1, -1, -1}.
		int[] ids = Enumerable.Range(0, 5).Select(i => i < bonuses.Length ? (int)bonuses[i] : -1).ToArray();
		GameResult.OptionalBonusId1 = ids[0];
		GameResult.OptionalBonusId2 = ids[1];
		GameResult.OptionalBonusId3 = ids[2];
		GameResult.OptionalBonusId4 = ids[3];
		GameResult.OptionalBonusId5 = ids[4];
		SceneManager mgr = startAtTitle();
		// The player and stage set here match StageId and SubStageId, so Retry restarts Stage2-3.
		mgr.setPlayer(SceneManager.PLAYER.PLAYER2);
		mgr.setStage(2, 3);
		mgr.changeScene(SceneManager.SCENE.GAME_RESULT);
		while (!Engine.LoadedScenes.Contains("GameResult")) Engine.Tick();
		return mgr;
	}

	/// <summary>
	/// Only active objects count, so a row that is still hidden is not shown.
	/// </summary>
	private static bool shown(string name) { return Engine.Objects().Any(go => go.name == name && go.activeInHierarchy); }

	[Fact]
	public void RowsCountUpInOrderThenNextGoesToStageSelect()
	{
		SceneManager mgr = showResult(Bonus.OPTIONAL_BONUS_ID_NO_DAMAGE);
		List<string> order = new List<string>();
		int sounds = 0;
		bool triedNext = false;
		// Each row is added the first frame it shows, so order keeps the order in which the rows
		// appear.
		for (int frame = 0; frame < 300; frame++)
		{
			Engine.Shown.Clear();
			Engine.Tick();
			sounds += Engine.Shown.Count(s => s.StartsWith("sound: SoundCount"));
			order.AddRange(Rows.Where(r => shown(r) && !order.Contains(r)));
			// フェードが終わってもカウント中は次へ進めない
			if (!triedNext && mgr.isTransitionDone() && !shown("Score"))
			{
				// At that point the jingle is playing, and Next leaves the scene unchanged.
				Assert.Equal("BGMJingle", mgr.audio.clip.name);
				tap("Next");
				Assert.Equal(SceneManager.SCENE.GAME_RESULT, mgr.getScene());
				triedNext = true;
			}
		}
		Assert.True(triedNext);
		Assert.Equal(Rows, order);
		Assert.Equal(4, sounds);
		// 125.5 seconds shows as 2 minutes, 05 seconds and 50 hundredths.
		Assert.Equal("2'05\"50", label("LabelPlayTime"));
		Assert.Equal("42 defeated", label("LabelDestroy"));
		Assert.Equal("30 coins", label("LabelCoin"));
		Assert.Equal("5000 pts", label("LabelScore"));
		// With a score of 5000 over the previous best of 3000, the score label ends in the colour
		// 255, 217, 56 out of 255.
		Assert.Equal(new Color(1.0f, 217.0f / 255.0f, 56.0f / 255.0f), find<GameResultManager>().LabelScore.color);
		tap("Next");
		Assert.Equal(SceneManager.SCENE.STAGE_SELECT, mgr.getScene());
	}

	[Fact]
	public void BonusNamesAppearInTheirSlotsAFewTenthsApart()
	{
		showResult(Bonus.OPTIONAL_BONUS_ID_NO_GURD_BOSS_STAGE, Bonus.OPTIONAL_BONUS_ID_NO_GURD, Bonus.OPTIONAL_BONUS_ID_CHAIN_OVER_100,
			Bonus.OPTIONAL_BONUS_ID_FIRST_CONTACT, Bonus.OPTIONAL_BONUS_ID_DESTROY_BOSS_WITH_SPECIAL_FLASH);
		List<float> times = new List<float>();
		for (int frame = 0; frame < 300; frame++)
		{
			Engine.Tick();
			// The label watched is the next unfilled slot, so times[k] is the time slot k + 1
			// first shows text.
			if (shown("OptionalBonus") && label("LabelOptionalBonus" + (times.Count + 1)) != "") times.Add(Time.time);
			if (times.Count == 5) break;
		}
		Assert.Equal(new[] { "Boss No Guard", "No Guard", "100 Chain", "First Strike", "Boss Special Finish" },
			Enumerable.Range(1, 5).Select(i => label("LabelOptionalBonus" + i)));
		// Each gap between two appearances must fall between 0.3 and 0.34 seconds.
		Assert.All(times.Zip(times.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 0.3f, 0.34f));
	}

	[Fact]
	public void RetryStartsTheSameStageWithoutItsStory()
	{
		SceneManager mgr = showResult(Bonus.OPTIONAL_BONUS_ID_NO_BONUS);
		Engine.Wait(1.0f);
		Assert.True(mgr.isTransitionDone());
		tap("Retry");
		Assert.Equal(SceneManager.SCENE.GAME_RESULT, mgr.getScene());
		// Six more seconds end the counting, and Retry then works.
		Engine.Wait(6.0f);
		Assert.Equal("No Bonus", label("LabelOptionalBonus1"));
		tap("Retry");
		Assert.Equal(SceneManager.SCENE.MAIN_GAME, mgr.getScene());
		Assert.Equal("Stage2-3", mgr.getStageName());
		Engine.Wait(2.0f);
		Assert.Equal(new[] { "Stage2-3", "MainGame" }, Engine.LoadedScenes);
	}
}
