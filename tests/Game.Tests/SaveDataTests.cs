/*
 * Checks SaveDataManager: a round trip through the save file, the defaults written by formatData,
 * loading when there is no file, the stage key lookups, the total grade and score sums, and
 * recovery after a failed write. Each round trip reads back through a new SaveDataManager and
 * LoadForce, so what is tested is the file, not the instance from getInstance.
 */
using System.IO;
using Xunit;
using Key = SaveDataManager.SAVE_KEY;

public class SaveDataTests : Play
{
	[Fact]
	public void ValueSavedIsReadBackThroughTheFile()
	{
		SaveDataManager save = SaveDataManager.getInstance();
		save.setData(Key.COIN_2, 1234);
		save.Save();
		SaveDataManager fresh = new SaveDataManager();
		Assert.True(fresh.LoadForce());
		Assert.Equal(1234, fresh.getDataAsInt(Key.COIN_2));
		// The file must not hold the key's name in plain text.
		Assert.DoesNotContain("COIN_2", File.ReadAllText(Path.Combine(DataFolder, "save_test.txt")));
	}

	[Fact]
	public void FormatDataPutsTheDefaultsOnDisk()
	{
		SaveDataManager.formatData();
		SaveDataManager fresh = new SaveDataManager();
		Assert.True(fresh.LoadForce());
		foreach (Key meshi in new[] { Key.MESHI_1, Key.MESHI_2, Key.MESHI_3 }) Assert.Equal(3, fresh.getDataAsInt(meshi));
		foreach (Key sake in new[] { Key.SAKE_1, Key.SAKE_2, Key.SAKE_3 }) Assert.Equal(1, fresh.getDataAsInt(sake));
		Assert.Equal(1, fresh.getDataAsInt(Key.HAVE_WEAPON_1_01));
		Assert.Equal(1, fresh.getDataAsInt(Key.USE_WEAPON_PLAYER_1));
		Assert.Equal(1, fresh.getDataAsInt(Key.DIFFICULTY));
		Assert.Equal(1, fresh.getDataAsInt(Key.USE_SOUND));
	}

	[Fact]
	public void NoFileLoadsNothing()
	{
		// With no file, LoadForce returns false.
		Assert.False(new SaveDataManager().LoadForce());
	}

	[Fact]
	public void StageKeysForValidStagesAndNull()
	{
		SaveDataManager save = SaveDataManager.getInstance();
		Assert.Equal(Key.IS_CLEAR_STAGE_2_3_4, save.getKeyIsClearStage(2, 3, 4));
		Assert.Equal(Key.BEST_SCORE_STAGE_3_6_1, save.getKeyBestScoreStage(3, 6, 1));
		// A stage of -1 here and of 0 below both give the Ex keys.
		Assert.Equal(Key.GRADE_STAGE_1_EX, save.getKeyGradeStage(1, -1));
		// SceneManager gives the Ex stage the id 0.
		Assert.Equal(Key.BEST_SCORE_STAGE_2_EX, save.getKeyBestScoreStage(2, 0, 1));
		// Combinations that have no key, such as sub-stage 2 of stage 6, player 4 or stage 7, give
		// Key.NULL.
		Assert.Equal(Key.NULL, save.getKeyIsClearStage(1, 6, 2));
		Assert.Equal(Key.NULL, save.getKeyBestScoreStage(4, 1, 1));
		Assert.Equal(Key.NULL, save.getKeyGradeStage(2, 7));
	}

	[Fact]
	public void TotalGradeWeighsStagesAndWeapons()
	{
		SaveDataManager save = SaveDataManager.getInstance();
		// One stage group all gold (16/4/4/7 of 70) and two of four weapons (15 of 30).
		save.setData(Key.GRADE_STAGE_2_1_1, (int)SaveDataManager.GRADE.GOLD);
		save.setData(Key.GRADE_STAGE_2_1_2, (int)SaveDataManager.GRADE.GOLD);
		save.setData(Key.GRADE_STAGE_2_1_3, (int)SaveDataManager.GRADE.GOLD);
		save.setData(Key.GRADE_STAGE_2_1_4, (int)SaveDataManager.GRADE.GOLD);
		save.setData(Key.HAVE_WEAPON_2_02, 1);
		save.setData(Key.HAVE_WEAPON_2_05, 1);
		// Of the expected 25, 15 comes from the weapons, which leaves 10 from the gold stage
		// group; player 1 has nothing set and totals 0.
		Assert.Equal(25.0f, save.getTotalGrade(2));
		Assert.Equal(0.0f, save.getTotalGrade(1));
	}

	[Fact]
	public void ScoreAmountForOnePlayerAndAll()
	{
		SaveDataManager save = SaveDataManager.getInstance();
		save.setData(Key.BEST_SCORE_STAGE_1_1_1, 100);
		save.setData(Key.BEST_SCORE_STAGE_1_6_1, 20);
		save.setData(Key.BEST_SCORE_STAGE_3_2_4, 3);
		// Player 1's two scores sum to 120 and player 3's single score is 3; with no player given,
		// all are summed to 123.
		Assert.Equal(120, save.culcScoreAmount(1));
		Assert.Equal(3, save.culcScoreAmount(3));
		Assert.Equal(123, save.culcScoreAmount());
	}

	[Fact]
	public void ASaveThatFailsDoesNotHoldUpTheNext()
	{
		SaveDataManager save = SaveDataManager.getInstance();
		string file = Path.Combine(DataFolder, "save_test.txt");
		// A directory at the save file's path makes the write throw, and IsWritting must then be
		// false so that the next Save goes through.
		Directory.CreateDirectory(file);
		Assert.ThrowsAny<System.Exception>(() => save.Save());
		Assert.False(save.IsWritting());
		Directory.Delete(file);
		save.setData(Key.COIN_2, 5);
		save.Save();
		SaveDataManager fresh = new SaveDataManager();
		Assert.True(fresh.LoadForce());
		Assert.Equal(5, fresh.getDataAsInt(Key.COIN_2));
	}
}
