/*
 * Tests of scene transitions started from the title and of the grade that character select shows
 * for each player. SceneManager reports a transition as running from changeScene until the new
 * scene is in place, and refuses a second change while one runs.
 */
using UnityEngine;
using Xunit;
using Key = SaveDataManager.SAVE_KEY;

public class TitleTests : Play
{
	[Fact]
	public void StartReachesCharacterSelectThroughTheTransition()
	{
		SceneManager mgr = startAtTitle();
		Assert.True(mgr.isTransitionDone());
		tap("Start");
		// The transition starts with the tap, so isTransitionDone turns false at once.
		Assert.False(mgr.isTransitionDone());
		Engine.Wait(0.2f);
		// The fade-in still covers the title until it ends and the minimum time has passed.
		Assert.Equal(new[] { "Title" }, Engine.LoadedScenes);
		Engine.Wait(2.0f);
		Assert.Equal(new[] { "CharacterSelect" }, Engine.LoadedScenes);
		Assert.True(mgr.isTransitionDone());
		Assert.Equal(SceneManager.SCENE.CHARACTER_SELECT, mgr.getScene());
	}

	[Fact]
	public void ChangeSceneDuringATransitionIsRefused()
	{
		SceneManager mgr = startAtTitle();
		mgr.changeScene(SceneManager.SCENE.CHARACTER_SELECT);
		// Refused because the first transition is still running; the scene stays CHARACTER_SELECT.
		mgr.changeScene(SceneManager.SCENE.HELP);
		Assert.Equal(SceneManager.SCENE.CHARACTER_SELECT, mgr.getScene());
		Engine.Wait(2.0f);
		Assert.Equal(new[] { "CharacterSelect" }, Engine.LoadedScenes);
	}

	[Fact]
	public void CharacterSelectShowsEachPlayersGrade()
	{
		SaveDataManager save = SaveDataManager.getInstance();
		// One extra weapon is seeded for player 1, four for player 3 and none for player 2; the
		// percentages below follow from these.
		save.setData(Key.HAVE_WEAPON_1_02, 1);
		save.setData(Key.HAVE_WEAPON_3_02, 1);
		save.setData(Key.HAVE_WEAPON_3_03, 1);
		save.setData(Key.HAVE_WEAPON_3_04, 1);
		save.setData(Key.HAVE_WEAPON_3_05, 1);
		save.Save();
		startAtTitle();
		tap("Start");
		Engine.Wait(2.0f);
		Assert.Equal("8%", label("LabelGrade1"));
		Assert.Equal("0%", label("LabelGrade2"));
		Assert.Equal("30%", label("LabelGrade3"));
	}
}
