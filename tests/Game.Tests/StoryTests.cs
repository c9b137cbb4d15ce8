/*
 * Tests of the story scene that plays before and after battles. The story loads on top of the
 * stage scene, types each message out over time and turns pages on taps until it hands over to the
 * battle, the result or the back-number list. Tests that skip startStage set the player, stage and
 * scene on Mgr themselves to reach stages with no story.
 */
using UnityEngine;
using Xunit;

public class StoryTests : StagePlay
{
	[Fact]
	public void TheMessageTypesOutAndTapsTurnThePagesIntoTheBattle()
	{
		startStage(1, 1, 1);
		Assert.Equal(new[] { "Stage1-1", "Story" }, Engine.LoadedScenes);
		Assert.Equal("BGMStory1-1", find<StageManager>().audio.clip.name);
		StoryManager story = find<StoryManager>();
		string first = story.MessageLabel.text;
		Assert.Equal("Ren", label("LabelName"));
		// Some text has appeared but not the whole line, so typing is under way.
		Assert.True(first.Length > 0 && first.Length < "Stage 1-1. Here I am.".Length);
		Engine.Wait(0.5f);
		// TextSpeed 10: five more characters in half a second.
		Assert.Equal(first.Length + 5, story.MessageLabel.text.Length);
		// The first tap finishes the typing at once instead of turning the page.
		tap("Next");
		Engine.Tick();
		Assert.Equal("Stage 1-1. Here I am.", label("LabelMessage"));
		tap("Next");
		Engine.Tick();
		Assert.Equal("Elder", label("LabelName"));
		// On a page turn the next speaker's message starts empty and types out again.
		Assert.Equal("", label("LabelMessage"));
		// Four more taps reach the end, where the name hides and the done label shows, but the
		// scene only changes on one further tap.
		for (int i = 0; i < 4; i++) { tap("Next"); Engine.Tick(); }
		Assert.False(story.NameLabel.enabled);
		Assert.True(story.DoneLabel.enabled);
		Assert.Equal(SceneManager.SCENE.STORY_BEFORE_BATTLE, Mgr.getScene());
		tap("Next");
		Assert.Equal(SceneManager.SCENE.MAIN_GAME, Mgr.getScene());
		Engine.Wait(1.5f);
		Assert.False(exists("Story"));
		// After the story unloads, the stage music switches to the battle track.
		Assert.Equal("BGMBattle1-1", find<StageManager>().audio.clip.name);
	}

	[Fact]
	public void SkipGoesStraightToTheBattle()
	{
		startStage(2, 3, 3);
		Assert.Equal("Aki", label("LabelName"));
		tap("Skip");
		Engine.Wait(1.5f);
		Assert.Equal(SceneManager.SCENE.MAIN_GAME, Mgr.getScene());
		Assert.False(exists("Story"));
	}

	[Fact]
	public void AStageWithoutAStoryForTheCharacterGoesOn()
	{
		// The Ex stage has no story; the story scene finds none and starts the battle by itself.
		Mgr = startAtTitle();
		Mgr.setPlayer(SceneManager.PLAYER.PLAYER3);
		// A single argument of 0 is what lands on the Ex stage, as IsExStage confirms below.
		Mgr.setStage(0);
		Mgr.changeScene(SceneManager.SCENE.STORY_BEFORE_BATTLE);
		Engine.Wait(2.0f);
		Assert.Equal(SceneManager.SCENE.MAIN_GAME, Mgr.getScene());
		Assert.False(exists("Story"));
		Assert.True(find<StageManager>().IsExStage);
		Assert.Equal("BGMBattleEx", find<StageManager>().audio.clip.name);
	}

	[Fact]
	public void ABackNumberReplayReturnsToBackNumberOnItsPage()
	{
		Mgr = startAtTitle();
		Mgr.setPlayer(SceneManager.PLAYER.PLAYER2);
		Mgr.setStage(1, 4);
		// The page and player id are set before the replay so the return trip can restore them.
		Mgr.setBackNumberPage(2);
		Mgr.setBackNumberPlayerId(2);
		Mgr.changeScene(SceneManager.SCENE.STORY_BACK_NUMBER_AFTER_BATTLE);
		Engine.Wait(1.5f);
		tap("Next");
		Engine.Tick();
		Assert.Equal("Well fought, Aki.", label("LabelMessage"));
		Assert.Equal("BGMEpilogue1-4", find<StageManager>().audio.clip.name);
		for (int i = 0; i < 3; i++) { tap("Next"); Engine.Tick(); }
		tap("Next");
		Engine.Wait(1.0f);
		// After the last page the scene goes back to the list with page, player id and player
		// unchanged.
		Assert.Equal(SceneManager.SCENE.BACK_NUMBER, Mgr.getScene());
		Assert.Equal(2, Mgr.getBackNumberPage());
		Assert.Equal(2, Mgr.getBackNumberPlayerId());
		Assert.Equal(SceneManager.PLAYER.PLAYER2, Mgr.getPlayer());
	}

	[Fact]
	public void AnAfterBattleSceneWithoutAStoryGoesToTheResult()
	{
		// Sub-stage 1 has no story after the battle.
		Mgr = startAtTitle();
		Mgr.setPlayer(SceneManager.PLAYER.PLAYER1);
		Mgr.setStage(1, 1);
		Mgr.changeScene(SceneManager.SCENE.STORY_AFTER_BATTLE);
		Engine.Wait(2.0f);
		Assert.Equal(SceneManager.SCENE.GAME_RESULT, Mgr.getScene());
		// MainGame is never loaded, so the scene goes straight to the result.
		Assert.DoesNotContain("MainGame", Engine.LoadedScenes);
	}
}
