/*
 * Walks through the title's menus: settings, the memory screens, status, help pages and the
 * credits, checking labels, scene changes and what reaches the save file. saved reads each value
 * through a new SaveDataManager and LoadForce, so it sees only what was written to disk. go taps a
 * button and waits one second for the scene change.
 */
using UnityEngine;
using Xunit;
using Key = SaveDataManager.SAVE_KEY;
using Scene = SceneManager.SCENE;

public class MenuTests : Play
{
	private static int saved(Key key)
	{
		SaveDataManager fresh = new SaveDataManager();
		fresh.LoadForce();
		return fresh.getDataAsInt(key);
	}

	private static void go(string button)
	{
		tap(button);
		Engine.Wait(1.0f);
	}

	[Fact]
	public void SettingChangesAreSavedAndSoundMutesAtOnce()
	{
		SceneManager mgr = startAtTitle();
		go("Setting");
		Assert.Equal("On", label("LabelSound"));
		// Tapping Sound mutes at once and writes 0 to USE_SOUND without leaving the screen.
		tap("Sound");
		Assert.True(mgr.audio.mute);
		Assert.Equal(0.0f, find<UIPlaySound>().volume);
		Assert.Equal(0, saved(Key.USE_SOUND));
		tap("Vibration");
		Assert.Equal(0, saved(Key.USE_VIBRATION));
		// Difficulty goes round 1, 2, 0.
		tap("Difficulty");
		tap("Difficulty");
		Assert.Equal("Easy", label("LabelDifficulty"));
		Assert.Equal(0, saved(Key.DIFFICULTY));
		go("Back");
		go("Setting");
		Assert.Equal("Off", label("LabelSound"));
		Assert.Equal("Off", label("LabelVibration"));
		Assert.True(mgr.audio.mute);
		tap("Sound");
		Assert.False(mgr.audio.mute);
		Assert.Equal(1.0f, find<UIPlaySound>().volume);
	}

	[Fact]
	public void MemoryOpensEachScreenAndGoesBackToTheTitle()
	{
		SceneManager mgr = startAtTitle();
		go("Memory");
		foreach ((string button, Scene scene) in new[] { ("Status", Scene.STATUS), ("Gallery", Scene.GALLERY), ("BackNumber", Scene.BACK_NUMBER), ("Credit", Scene.CREDIT_BACK_NUMBER) })
		{
			go(button);
			Assert.Equal(scene, mgr.getScene());
			// The return to Memory is made directly, and the one-second wait lets its buttons
			// exist before the next tap.
			mgr.changeScene(Scene.MEMORY, false);
			Engine.Wait(1.0f);
		}
		go("Back");
		Assert.Equal(new[] { "Title" }, Engine.LoadedScenes);
	}

	[Fact]
	public void StatusShowsTheSavedAmounts()
	{
		SaveDataManager save = SaveDataManager.getInstance();
		save.setData(Key.PLAY_TIME_AMOUNT, 3725);
		save.setData(Key.DESTROY_AMOUNT, 12);
		save.setData(Key.COIN_AMOUNT, 340);
		save.setData(Key.BEST_SCORE_AMOUNT, 5600);
		save.Save();
		startAtTitle();
		go("Memory");
		go("Status");
		// 3725 seconds is 3600 + 120 + 5, that is 1 hour, 2 minutes and 5 seconds.
		Assert.Equal("1h 02m 05s", label("LabelPlayTime"));
		Assert.Equal("12 defeated", label("LabelDestroy"));
		Assert.Equal("340 coins", label("LabelCoin"));
		Assert.Equal("5600 pts", label("LabelScore"));
		go("Back");
		Assert.Equal(new[] { "Memory" }, Engine.LoadedScenes);
	}

	[Fact]
	public void HelpPagesHidePrevOnTheFirstAndNextOnTheLast()
	{
		startAtTitle();
		go("Help");
		Assert.Equal("1/3", label("LabelPage"));
		Assert.Equal("Tap a button to attack.", label("Page1"));
		Assert.False(Host.Tap("Prev"));
		tap("Next");
		tap("Next");
		Assert.Equal("3/3", label("LabelPage"));
		Assert.False(Host.Tap("Next"));
		tap("Prev");
		Assert.Equal("2/3", label("LabelPage"));
		go("Back");
		Assert.Equal(new[] { "Title" }, Engine.LoadedScenes);
	}

	[Fact]
	public void CreditsFromMemoryReturnAfterTheRollAndOfferSkipNextTime()
	{
		startAtTitle();
		go("Memory");
		go("Credit");
		// Skip cannot be tapped on a first viewing; the watched flag is saved within 10 seconds,
		// and on the next visit Skip works.
		Assert.False(Host.Tap("Skip"));
		Engine.Wait(10.0f);
		Assert.Equal(1, saved(Key.IS_WATCH_CREDIT));
		// The roll runs past 28 seconds, and the return to Memory follows within three more.
		Engine.Wait(18.0f);
		Assert.Equal(new[] { "Credit" }, Engine.LoadedScenes);
		Engine.Wait(3.0f);
		Assert.Equal(new[] { "Memory" }, Engine.LoadedScenes);
		go("Credit");
		go("Skip");
		Assert.Equal(new[] { "Memory" }, Engine.LoadedScenes);
	}

	[Fact]
	public void CreditsAfterTheStoryGoOnToTheResult()
	{
		// With the credits already watched, Skip works at once, and when the credits are reached
		// this way it leads to the game result.
		SaveDataManager.getInstance().setData(Key.IS_WATCH_CREDIT, 1);
		SaveDataManager.getInstance().Save();
		SceneManager mgr = startAtTitle();
		mgr.changeScene(Scene.CREDIT);
		Engine.Wait(2.0f);
		Assert.Equal(new[] { "Credit" }, Engine.LoadedScenes);
		tap("Skip");
		Assert.Equal(Scene.GAME_RESULT, mgr.getScene());
	}
}
