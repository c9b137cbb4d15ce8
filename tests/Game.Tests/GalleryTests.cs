/*
 * Opens the gallery and back-number screens from the title with chosen clear flags already saved,
 * then works them through taps and swipes. The gallery tests check which character entries are
 * open, the order in which Next and Prev walk through them, and that a swipe turns the model only
 * when it is away from the GUI. The back-number tests check the header and page for each player,
 * locked rows, the limits of paging, and that a replayed story returns to the same player and
 * page.
 */
using UnityEngine;
using Xunit;
using Key = SaveDataManager.SAVE_KEY;

public class GalleryTests : Play
{
	/// <summary>
	/// Each flag is set to 1 and saved before startAtTitle so the screens read it; the two-second
	/// wait covers the scene change.
	/// </summary>
	private SceneManager open(SceneManager.SCENE scene, params Key[] cleared)
	{
		SaveDataManager save = SaveDataManager.getInstance();
		foreach (Key key in cleared) save.setData(key, 1);
		save.Save();
		SceneManager mgr = startAtTitle();
		mgr.changeScene(scene);
		Engine.Wait(2.0f);
		return mgr;
	}

	/// <summary>
	/// Begin, one move and end over three frames, so the whole horizontal move happens in a single
	/// Moved frame.
	/// </summary>
	private static void swipe(float fromX, float toX, float y)
	{
		Input.SetTouch(TouchPhase.Began, new Vector2(fromX, y));
		Engine.Tick();
		Input.SetTouch(TouchPhase.Moved, new Vector2(toX, y));
		Engine.Tick();
		Input.SetTouch(TouchPhase.Ended, new Vector2(toX, y));
		Engine.Tick();
	}

	[Fact]
	public void GalleryStepsOverLockedEntriesOnANewSave()
	{
		SceneManager mgr = open(SceneManager.SCENE.GALLERY);
		// The first two entries are swapped: the gallery opens on the second.
		Assert.Equal("Aki", label("LabelName"));
		Assert.Equal("A quiet mage who reads the wind.", label("LabelMessage"));
		Assert.True(find<GalleryCharacter>().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Arrive"));
		// On a new save only the three players are open, so Next wraps from Sora back to Aki and
		// Prev wraps the other way.
		tap("Next");
		Assert.Equal("Ren", label("LabelName"));
		tap("Next");
		Assert.Equal("Sora", label("LabelName"));
		tap("Next");
		Assert.Equal("Aki", label("LabelName"));
		tap("Prev");
		Assert.Equal("Sora", label("LabelName"));
		// Moving between entries swaps the model, so only one is ever present.
		Assert.Single(Object.FindObjectsOfType(typeof(GalleryCharacter)));
		tap("Back");
		Assert.Equal(SceneManager.SCENE.MEMORY, mgr.getScene());
	}

	[Fact]
	public void ClearFlagsOpenGalleryEntriesBothWays()
	{
		// These two flags open the last two entries; Prev from the first shown entry wraps to the
		// end of the list and passes over the locked ones.
		open(SceneManager.SCENE.GALLERY, Key.IS_CLEAR_STAGE_2_2_4, Key.IS_CLEAR_STAGE_3_6_1);
		tap("Prev");
		Assert.Equal("The Last One", label("LabelName"));
		tap("Prev");
		Assert.Equal("Marsh Witch", label("LabelName"));
		tap("Prev");
		Assert.Equal("Sora", label("LabelName"));
		tap("Next");
		Assert.Equal("Marsh Witch", label("LabelName"));
		tap("Next");
		Assert.Equal("The Last One", label("LabelName"));
	}

	[Fact]
	public void ASwipeTurnsTheModelUnlessItIsOnTheGUI()
	{
		open(SceneManager.SCENE.GALLERY);
		Transform model = find<GalleryCharacter>().transform;
		// On the Next button (880, 320) the model stays still.
		swipe(870, 890, 320);
		Assert.Equal(0.0f, model.localEulerAngles.y, 3);
		// Elsewhere one frame of a rightward swipe turns it 12 degrees the other way.
		swipe(400, 460, 200);
		// This 60-point move turns the model -12 degrees, which reads back as 348 because Euler
		// angles are kept between 0 and 360.
		Assert.Equal(348.0f, model.localEulerAngles.y, 3);
	}

	[Fact]
	public void BackNumberOpensOnTheSecondPlayerWithRowsFromTheSave()
	{
		open(SceneManager.SCENE.BACK_NUMBER, Key.IS_CLEAR_STAGE_2_3_1);
		Assert.Equal("Aki's Stories", label("LabelHeader"));
		Assert.Equal("1/3", label("LabelPage"));
		Assert.Equal("The Old Road - Part 1", label("BackNumberElem01"));
		Assert.Equal("- Not open yet -", label("BackNumberElem02"));
		// A locked row shows the not-open text and cannot be tapped, and PrevPage cannot be tapped
		// on page 1.
		Assert.False(Host.Tap("BackNumberElem02"));
		Assert.False(Host.Tap("PrevPage"));
	}

	[Fact]
	public void PagingStopsAtTheEndsAndAPlayerChangeGoesToPageOne()
	{
		open(SceneManager.SCENE.BACK_NUMBER, Key.IS_CLEAR_STAGE_2_6_1);
		tap("NextPage");
		tap("NextPage");
		Assert.Equal("3/3", label("LabelPage"));
		// NextPage cannot be tapped on the last page.
		Assert.False(Host.Tap("NextPage"));
		Assert.Equal("The Last Night - Aftermath", label("BackNumberElem06"));
		// The last page has six rows: the last two are hidden until another page shows them.
		Assert.False(Host.Tap("BackNumberElem07"));
		Assert.DoesNotContain(Engine.Objects(), go => go.name == "BackNumberElem07" && go.activeInHierarchy);
		// Changing player resets the list to page 1, where row 7 shows again.
		tap("Player1");
		Assert.Equal("Ren's Stories", label("LabelHeader"));
		Assert.Equal("1/3", label("LabelPage"));
		Assert.False(Host.Tap("PrevPage"));
		Assert.Equal("- Not open yet -", label("BackNumberElem07"));
	}

	[Fact]
	public void AReplayKeepsThePlayerAndPageForTheReturn()
	{
		// Player 3's flags for stages 6-1 and 2-1 open the two rows used below.
		SceneManager mgr = open(SceneManager.SCENE.BACK_NUMBER, Key.IS_CLEAR_STAGE_3_6_1, Key.IS_CLEAR_STAGE_3_2_1);
		tap("Player3");
		tap("BackNumberElem01");
		// Sora's first story is stage 2.
		Assert.Equal(2, mgr.getStageId());
		Assert.Equal(1, mgr.getSubStageId());
		Assert.Equal(SceneManager.SCENE.STORY_BACK_NUMBER_BEFORE_BATTLE, mgr.getScene());
		Engine.Wait(2.0f);
		// The return to the back-number screen is made straight away, while the story is still
		// running.
		mgr.changeScene(SceneManager.SCENE.BACK_NUMBER);
		Engine.Wait(2.0f);
		Assert.Equal("Sora's Stories", label("LabelHeader"));
		tap("NextPage");
		tap("NextPage");
		tap("BackNumberElem06");
		// The second episode of story 6 is the part after the battle of stage 6-1.
		Assert.Equal(SceneManager.SCENE.STORY_BACK_NUMBER_AFTER_BATTLE, mgr.getScene());
		Assert.Equal("Stage6-1", mgr.getStageName());
		Assert.Equal(SceneManager.PLAYER.PLAYER3, mgr.getPlayer());
		Engine.Wait(2.0f);
		mgr.changeScene(SceneManager.SCENE.BACK_NUMBER);
		Engine.Wait(2.0f);
		Assert.Equal("Sora's Stories", label("LabelHeader"));
		// The screen stays on page 3/3 after the replay, whereas a player change resets it to page
		// 1.
		Assert.Equal("3/3", label("LabelPage"));
	}
}
