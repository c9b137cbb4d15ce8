/*
 * Tests that walk from the title through character select into stage select as one player, after
 * seeding the save with clears, best scores and grades. They check which stages show names or
 * "???", which buttons can be tapped, what the sub-stage window shows for the chosen sub-stage,
 * and which scene Start leads to. Host.Tap returning false is how a test shows that a button is
 * locked. A one-off message set on GameResult is checked to appear on the first visit only.
 */
using UnityEngine;
using Xunit;
using Key = SaveDataManager.SAVE_KEY;

public class StageSelectTests : Play
{
	/// <summary>
	/// Each channel is 175 out of 255; the window uses this tint on sub-stage 3's texture while
	/// sub-stage 1 is chosen.
	/// </summary>
	private static readonly Color Grey = new Color(175f / 255f, 175f / 255f, 175f / 255f);

	/// <summary>From the title through character select to stage select as the chosen player.</summary>
	private StageSelectManager toStageSelect(string player)
	{
		startAtTitle();
		tap("Start");
		Engine.Wait(2.0f);
		tap(player);
		Engine.Wait(2.0f);
		// Each two-second wait covers one scene transition; stage select must be the only loaded
		// scene afterwards.
		Assert.Equal(new[] { "StageSelect" }, Engine.LoadedScenes);
		return find<StageSelectManager>();
	}

	[Fact]
	public void NewSaveOpensOnlyTheStartingStageAndCancelClosesItsWindow()
	{
		StageSelectManager mgr = toStageSelect("Player1");
		Assert.Equal("Rice Field", label("LabelStage01"));
		Assert.Equal("???", label("LabelStage03"));
		// A locked stage shows "???" and refuses the tap, and the Ex stage stays hidden.
		Assert.False(Host.Tap("Stage03"));
		Assert.False(mgr.TextureStageEx.gameObject.activeSelf);
		tap("Stage01");
		Engine.Wait(0.5f);
		Assert.Equal("Ren: Rice Field", label("LabelStageHeader"));
		Assert.Equal("Rice Field 1-1", label("LabelStageName"));
		// With nothing cleared, sub-stage 2 can't be tapped inside the window.
		Assert.False(Host.Tap("SubStage02"));
		tap("Cancel");
		Engine.Wait(0.5f);
		Assert.False(mgr.SubWindow.gameObject.activeSelf);
		// A first try of sub-stage 1 starts with its story.
		tap("Stage01");
		Engine.Wait(0.5f);
		tap("Start");
		Assert.Equal(SceneManager.SCENE.STORY_BEFORE_BATTLE, find<SceneManager>().getScene());
	}

	[Fact]
	public void ClearedStagesOpenTheNextForPlayer2()
	{
		SaveDataManager save = SaveDataManager.getInstance();
		// Player 2's clears of stages 3, 1 and 4 are seeded and stage 2 is left uncleared, which
		// is what keeps stage 4 shut below.
		save.setData(Key.IS_CLEAR_STAGE_2_3_4, 1);
		save.setData(Key.IS_CLEAR_STAGE_2_1_4, 1);
		save.setData(Key.IS_CLEAR_STAGE_2_4_4, 1);
		save.Save();
		StageSelectManager mgr = toStageSelect("Player2");
		Assert.Equal("Rice Field", label("LabelStage01"));
		Assert.Equal("Old Port", label("LabelStage02"));
		// Stage 4 also needs stage 2 cleared; stage 5 and Ex open on stage 4.
		Assert.Equal("???", label("LabelStage04"));
		Assert.False(Host.Tap("Stage04"));
		Assert.Equal("Castle Town", label("LabelStage05"));
		Assert.Equal("Moon Gate", label("LabelStageEx"));
		// Stage 6 needs stage 5 cleared by all three.
		Assert.False(mgr.TextureStage06.gameObject.activeSelf);
	}

	[Fact]
	public void WindowOpensOnTheHighestOpenSubStageAndFollowsTheChoice()
	{
		SaveDataManager save = SaveDataManager.getInstance();
		// Sub-stages 1 and 2 are cleared, and sub-stage 3 has a score but no clear or grade.
		save.setData(Key.IS_CLEAR_STAGE_1_1_1, 1);
		save.setData(Key.IS_CLEAR_STAGE_1_1_2, 1);
		save.setData(Key.BEST_SCORE_STAGE_1_1_1, 1200);
		save.setData(Key.GRADE_STAGE_1_1_1, (int)SaveDataManager.GRADE.GOLD);
		save.setData(Key.BEST_SCORE_STAGE_1_1_3, 300);
		save.Save();
		StageSelectManager mgr = toStageSelect("Player1");
		tap("Stage01");
		Engine.Wait(0.5f);
		// The window opens on sub-stage 3, one past the last clear, with its score and no badge,
		// and sub-stage 4 stays locked.
		Assert.Equal("Rice Field 1-3", label("LabelStageName"));
		Assert.Equal("300", label("LabelBestScore"));
		Assert.False(mgr.TextureBadge.gameObject.activeSelf);
		Assert.False(Host.Tap("SubStage04"));
		tap("SubStage01");
		// One tick is enough for the labels, badge and textures to follow the new choice.
		Engine.Tick();
		Assert.Equal("Rice Field 1-1", label("LabelStageName"));
		Assert.Equal("1200", label("LabelBestScore"));
		Assert.Equal("Gold", label("LabelBadge"));
		Assert.Equal(Color.white, mgr.TextureSubStage01.color);
		Assert.Equal(Grey, mgr.TextureSubStage03.color);
		// The SceneManager's stage name follows the chosen sub-stage too.
		Assert.Equal("Stage1-1", GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>().getStageName());
		// A cleared sub-stage starts straight with the battle.
		tap("Start");
		Assert.Equal(SceneManager.SCENE.MAIN_GAME, find<SceneManager>().getScene());
	}

	[Fact]
	public void PopUpMessageShowsOnce()
	{
		// Set before entering, as if just returned from a result.
		GameResult.PopUpMessageId = 4;
		StageSelectManager mgr = toStageSelect("Player3");
		Assert.Equal("All three cleared stage 5. Stage 6 is open.", label("LabelPopUpMessage"));
		tap("ClosePopUp");
		Engine.Wait(0.5f);
		Assert.False(mgr.PopUp.gameObject.activeSelf);
		tap("Back");
		Engine.Wait(2.0f);
		tap("Player3");
		Engine.Wait(2.0f);
		// After going back and choosing Player3 again, the same message no longer shows.
		Assert.False(find<StageSelectManager>().PopUp.gameObject.activeSelf);
	}
}
