/*
 * Drives battles on stage 1-1-2 frame by frame to check the in-battle controls: pause and resume,
 * the meshi heal, coin drops and the magnet, the hit chain and its words, vibration on damage, and
 * turning under a gentle stick. Most tests seed Random before startStage so that the enemies act
 * the same way on every run. Time moves on with Engine.Tick and Engine.Wait, and input arrives
 * through Input.SetButton, Input.SetAxis or tap. save has to run before startStage so that the
 * stage reads the value it wrote.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Key = SaveDataManager.SAVE_KEY;

public class BattleControlsTests : StagePlay
{
	/// <summary>
	/// Formatting first puts every other key back at its default, so the given key is the only
	/// difference; Save writes it out for the stage to read.
	/// </summary>
	private static void save(Key key, int value)
	{
		SaveDataManager.formatData();
		SaveDataManager.getInstance().setData(key, value);
		SaveDataManager.getInstance().Save();
	}

	/// <summary>
	/// Gives one frame with the button down and one with it up, so one press is seen rather than a
	/// button held across many frames.
	/// </summary>
	private static void pressButton(string name)
	{
		Input.SetButton(name, true);
		Engine.Tick();
		Input.SetButton(name, false);
		Engine.Tick();
	}

	[Fact]
	public void PauseStopsEveryoneWhereTheyStandAndResumeCarriesOn()
	{
		Random.Seed(8);
		startStage(1, 1, 2);
		Engine.Wait(1.0f);
		GameManager game = find<GameManager>();
		NPCController npc = find<NPCController>();
		Assert.Equal("Run", npc.getAnimatorState());
		tap("Pause");
		Assert.Equal(GameManager.STATE.PAUSE, game.State);
		Assert.True(game.GUIPause.gameObject.activeSelf);
		// While paused the stage music sits at 0.3 of full volume, and it goes back to 1.0 on
		// resume.
		Assert.Equal(0.3f, find<StageManager>().audio.volume);
		Assert.Equal(0.0f, find<PlayerController>().GetComponent<Animator>().speed);
		Assert.False(npc.GetComponent<NavMeshAgent>().enabled);
		Assert.True(npc.rigidbody.isKinematic);
		Vector3 stood = npc.transform.position;
		// With the NavMeshAgent off and the body kinematic, two seconds must leave the enemy
		// exactly where it stood; Vector3 equality is exact, so any drift fails.
		Engine.Wait(2.0f);
		Assert.Equal(stood, npc.transform.position);
		// ButtonStart toggles the pause off again.
		pressButton("ButtonStart");
		Assert.Equal(GameManager.STATE.MAIN_GAME, game.State);
		Assert.False(game.GUIPause.gameObject.activeSelf);
		Assert.Equal(1.0f, find<StageManager>().audio.volume);
		Engine.Wait(0.5f);
		Assert.NotEqual(stood, npc.transform.position);
		// A second press pauses again, which brings back the pause menu whose GiveUp leads to
		// stage select.
		pressButton("ButtonStart");
		tap("GiveUp");
		Assert.Equal(SceneManager.SCENE.STAGE_SELECT, Mgr.getScene());
	}

	[Fact]
	public void MeshiRefillsHPWhileAnyAreLeft()
	{
		save(Key.MESHI_1, 1);
		startStage(1, 1, 2);
		Engine.Wait(1.0f);
		PlayerController player = find<PlayerController>();
		// Full HP here is 120, so 60 damage leaves 60; the single saved meshi heals back to 120
		// and the count drops to 0.
		player.applyDamage(60, false);
		Assert.Equal(60.0f, player.HP);
		// Clearing first means the sound check sees only lines from this button press.
		Engine.Shown.Clear();
		pressButton("ButtonR1");
		Assert.Equal(120.0f, player.HP);
		Assert.Equal("0", label("LabelMeshi"));
		Assert.Contains(Engine.Shown, line => line.StartsWith("sound: UseItem"));
		// None left: the button does nothing.
		player.applyDamage(60, false);
		// With none left, the on-screen Meshi button does nothing either.
		tap("Meshi");
		Assert.Equal(60.0f, player.HP);
		Assert.Equal("0", label("LabelMeshi"));
	}

	/// <summary>The arena's own items, from the stage map, are taken away so that only the drops count.</summary>
	private static void clearMapItems()
	{
		// DestroyImmediate removes the items at once, so the find<Item> calls later see only the
		// coins the enemy drops.
		foreach (Item item in Object.FindObjectsOfType(typeof(Item))) Object.DestroyImmediate(item.gameObject);
	}

	[Fact]
	public void ACoinWalkedOverIsAddedAndAnUntouchedOneGoesAfterTenSeconds()
	{
		Random.Seed(9);
		startStage(1, 1, 2);
		clearMapItems();
		NPCController npc = enemyInFront();
		// The gold coin lands 2 units ahead; the bronze one at (15, 0, 15) is the one left
		// untouched.
		npc.setCoinGold(new Vector3(0, 0, 2));
		npc.setCoinBronze(new Vector3(15, 0, 15));
		Engine.Wait(2.0f);
		Item gold = find<Item>();
		Assert.Equal("CoinGold(Clone)", gold.name);
		// The player walks to it, a tenth of a unit a frame.
		Transform player = find<PlayerController>().transform;
		Vector3 to = gold.transform.position;
		while (gold != null && player.position != to)
		{
			player.position = Vector3.MoveTowards(player.position, to, 0.1f);
			Engine.Tick();
		}
		Engine.Tick();
		Assert.True(gold == null);
		Assert.Equal("50", label("LabelCoin"));
		Assert.NotNull(find<Item>());
		// The bronze coin was dropped before the first 2-second wait, so 2 seconds, the walk
		// frames and 8.5 more pass the ten-second limit while the checks just before fall inside
		// it.
		Engine.Wait(8.5f);
		Assert.Null(find<Item>());
	}

	[Fact]
	public void WithTheMagnetCoinsFlyToThePlayer()
	{
		save(Key.HAVE_MAGNET_1, 1);
		startStage(1, 1, 2);
		clearMapItems();
		NPCController npc = enemyInFront();
		// The label is read before the drop, so the check adds 10 to whatever count the stage
		// starts with.
		int before = int.Parse(find<GameManager>().LabelCoin.text);
		npc.setCoinSilver(new Vector3(6, 0, 6));
		Engine.Wait(1.0f);
		Assert.Null(find<Item>());
		Assert.Equal((before + 10).ToString(), label("LabelCoin"));
	}

	[Fact]
	public void HitsChainWithTheirWordAndTheChainEndsAfterThreeSeconds()
	{
		Random.Seed(10);
		startStage(1, 1, 2);
		NPCController npc = enemyInFront();
		npc.HP = 1000;
		GameManager game = find<GameManager>();
		Input.SetButton("Button01", true);
		// After 0.3 seconds of holding no hit has landed yet, so the count is 0 and the chain
		// display is hidden.
		Engine.Wait(0.3f);
		Assert.Equal(0, game.getChainCount());
		Assert.False(game.ChainObj.activeSelf);
		Engine.Wait(0.5f);
		Input.SetButton("Button01", false);
		Assert.True(game.ChainObj.activeSelf);
		Assert.Equal("1", label("LabelChainCount"));
		Assert.Equal("可", label("LabelChainMessage"));
		// Keep the enemy away so that no hit taken breaks the chain.
		npc.transform.position = new Vector3(40, 0, 40);
		string[] words = new string[101];
		// setChain is called directly for counts 2 to 100, and words[count] keeps the word shown
		// at each count; indexes 0 and 1 stay unused.
		for (int count = 2; count <= 100; count++)
		{
			game.setChain();
			words[count] = label("LabelChainMessage");
		}
		// The word changes between 9 and 10, 29 and 30, and 99 and 100, so each check sits on one
		// side of a threshold.
		Assert.Equal(new[] { "可", "良", "良", "優", "優", "極" }, new[] { 9, 10, 29, 30, 99, 100 }.Select(c => words[c]));
		// The display outlasts 2.5 seconds but is gone by 3.1, and the count then reads -1.
		Engine.Wait(2.5f);
		Assert.True(game.ChainObj.activeSelf);
		Engine.Wait(0.6f);
		Assert.False(game.ChainObj.activeSelf);
		Assert.Equal(-1, game.getChainCount());
	}

	[Fact]
	public void AHitTakenVibratesOnlyWithVibrationOn()
	{
		save(Key.USE_VIBRATION, 0);
		startStage(1, 1, 2);
		Engine.Wait(1.0f);
		Engine.Shown.Clear();
		find<PlayerController>().applyDamage(5, false);
		Assert.DoesNotContain("(the phone vibrates)", Engine.Shown);
		// setData alone, without Save, turns vibration on mid-battle, so the damage handling reads
		// the value held in memory.
		SaveDataManager.getInstance().setData(Key.USE_VIBRATION, 1);
		find<PlayerController>().applyDamage(5, false);
		Assert.Contains("(the phone vibrates)", Engine.Shown);
	}

	[Fact]
	public void AGentleStickKeepsTheFacingUntilItsDirectionShows()
	{
		Random.Seed(11);
		startStage(1, 1, 2);
		// The camera settles first; the player turns only then.
		Engine.Wait(3.0f);
		Transform player = find<PlayerController>().transform;
		// The player faces 90 degrees; one frame of a half-left stick must keep that within 1
		// degree, and half a second of input must turn away from it.
		player.rotation = Quaternion.Euler(0, 90, 0);
		Input.SetAxis("Horizontal", -0.5f);
		Engine.Tick();
		Assert.Equal(90.0f, player.eulerAngles.y, 1.0f);
		Engine.Wait(0.5f);
		Assert.NotEqual(90.0f, player.eulerAngles.y, 1.0f);
	}
}
