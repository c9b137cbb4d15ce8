/*
 * Plays whole battles and single enemy encounters to check winning, losing, how a beaten enemy is
 * removed and counted, attack chaining while the button is held, and how the trails are cleared
 * when a special ends. Most tests seed Random and start a stage with startStage, then move time on
 * with Engine.Tick, Engine.Wait or waitFor until GameManager reaches a state. Wins and losses are
 * checked against what SaveDataManager reads back with LoadForce, so what is checked is the save
 * written at the end of the battle.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Key = SaveDataManager.SAVE_KEY;

public class BattleTests : StagePlay
{
	[Fact]
	public void HoldingAttackWinsAndSavesTheResult()
	{
		// Sora with the fifth weapon on sub-stage 2, which has no story.
		SaveDataManager.formatData();
		SaveDataManager save = SaveDataManager.getInstance();
		save.setData(Key.USE_WEAPON_PLAYER_3, 5);
		save.Save();
		Random.Seed(3);
		startStage(3, 1, 2);
		// The stage scene loads first and MainGame second.
		Assert.Equal(new[] { "Stage1-2", "MainGame" }, Engine.LoadedScenes);
		Engine.Wait(3.0f);
		Assert.Equal("7", label("LabelCount"));
		Assert.Equal("190/190", label("LabelHP"));
		Input.SetButton("Button01", true);
		GameManager game = waitFor(GameManager.STATE.RESULT, 150);
		Assert.Equal(GameManager.STATE.RESULT, game.State);
		// One more tick lets the win message turn on after the state change.
		Engine.Tick();
		Assert.True(game.LabelWinMessage.gameObject.activeInHierarchy);
		Assert.Equal(7, game.getDestroyEnemyCount());
		// LoadForce rereads the file, so the values below are what the battle wrote to disk, not
		// only what is held in memory.
		save.LoadForce();
		Assert.Equal(1, save.getDataAsInt(Key.IS_CLEAR_STAGE_3_1_2));
		Assert.True(GameResult.Score > 0);
		Assert.Equal(GameResult.Score, save.getDataAsInt(Key.BEST_SCORE_STAGE_3_1_2));
		// The grade depends on the play, so only its range, from NORMAL to GOLD, is fixed.
		Assert.InRange(save.getDataAsInt(Key.GRADE_STAGE_3_1_2), (int)SaveDataManager.GRADE.NORMAL, (int)SaveDataManager.GRADE.GOLD);
		Assert.Equal(7, save.getDataAsInt(Key.DESTROY_AMOUNT));
		Assert.Equal(GameResult.Coin, save.getDataAsInt(Key.COIN_AMOUNT));
		Assert.Equal(GameResult.Coin, save.getDataAsInt(Key.COIN_3));
		Assert.True(save.getDataAsInt(Key.PLAY_TIME_AMOUNT) > 0);
		// The score goes to the third player's leaderboard because the stage was started with
		// player 3.
		Assert.Equal(GameResult.Score, GooglePlayManager.instance.scores["leaderboard_Player03"]);
		Assert.True(GooglePlayManager.instance.achievements.ContainsKey("achievement_Welcome"));
		// The win slows time, then the result follows.
		Engine.Wait(11.0f);
		Assert.Equal(SceneManager.SCENE.GAME_RESULT, Mgr.getScene());
	}

	[Fact]
	public void DoingNothingLosesAndReturnsToStageSelect()
	{
		Random.Seed(4);
		startStage(1, 1, 2);
		GameManager game = waitFor(GameManager.STATE.RESULT, 300);
		Assert.Equal(0.0f, find<PlayerController>().HP);
		Engine.Tick();
		Assert.True(game.LabelLoseMessage.gameObject.activeInHierarchy);
		Assert.False(game.LabelWinMessage.gameObject.activeInHierarchy);
		Assert.False(string.IsNullOrEmpty(label("LabelJisei1")));
		Assert.True(game.Jisei.activeInHierarchy);
		Engine.Wait(11.0f);
		Assert.Equal(SceneManager.SCENE.STAGE_SELECT, Mgr.getScene());
		SaveDataManager save = SaveDataManager.getInstance();
		save.LoadForce();
		// After a loss only the play time is saved; the clear flag, best score and defeat count
		// stay at 0.
		Assert.True(save.getDataAsInt(Key.PLAY_TIME_AMOUNT) > 0);
		Assert.Equal(0, save.getDataAsInt(Key.IS_CLEAR_STAGE_1_1_2));
		Assert.Equal(0, save.getDataAsInt(Key.BEST_SCORE_STAGE_1_1_2));
		Assert.Equal(0, save.getDataAsInt(Key.DESTROY_AMOUNT));
	}

	[Fact]
	public void ABeatenEnemyFallsAndIsCountedOnce()
	{
		Random.Seed(6);
		startStage(1, 1, 2);
		NPCController npc = enemyInFront();
		// With 1 HP, a single hit beats the enemy.
		npc.HP = 1.0f;
		Input.SetButton("Button01", true);
		Engine.Wait(0.3f);
		Input.SetButton("Button01", false);
		// IsArrive turns false right after the hit, while the move to the Dead layer comes within
		// the next second.
		Assert.False(npc.IsArrive());
		Engine.Wait(1.0f);
		Assert.Equal(LayerMask.NameToLayer("Dead"), npc.gameObject.layer);
		Engine.Wait(4.0f);
		// Death, then GameOver, which drops the items and removes the enemy.
		Assert.True(npc == null);
		Assert.Equal(1, find<GameManager>().getDestroyEnemyCount());
		// The remaining-enemy label goes down by one.
		Assert.Equal("6", label("LabelCount"));
	}

	[Fact]
	public void HoldingAttackChainsPastTheFourthStep()
	{
		Random.Seed(6);
		startStage(1, 1, 2);
		Animator animator = find<PlayerController>().GetComponent<Animator>();
		Input.SetButton("Button01", true);
		bool fifth = false;
		// The button is held for up to 150 frames, and the loop stops as soon as the fifth step,
		// Atack1-5, is the current state.
		for (int i = 0; i < 150 && !fifth; i++)
		{
			Engine.Tick();
			fifth = animator.GetCurrentAnimatorStateInfo(0).IsName("Atack1-5");
		}
		Assert.True(fifth);
	}

	[Fact]
	public void ASpecialsEndClearsEveryTrailButTheOneNamed()
	{
		startStage(1, 1, 2);
		NPCController npc = enemyInFront();
		// The first trail is the enemy's own and two more are added, so there is a trail on each
		// side of index 1.
		WeaponTrail[] trails = { npc.Trails[0], npc.gameObject.AddComponent<WeaponTrail>(), npc.gameObject.AddComponent<WeaponTrail>() };
		npc.Trails = trails;
		foreach (WeaponTrail trail in trails) trail.StartTrail(0.4f, 0.4f);
		npc.atackEndSp(1);
		// atackEndSp(1) leaves trail 1 running and sets time to 0 on the other two.
		Assert.Equal(new[] { true, false, true }, trails.Select(t => t.time == 0.0f));
	}
}
