using UnityEngine;

/// <summary>
/// Starts a stage as a player does: through character select to stage select, where the stage and
/// sub-stage buttons' handlers pick it and Start runs the game's own startGame.
/// </summary>
public abstract class StagePlay : Play
{
	protected SceneManager Mgr;

	protected void startStage(int player, int stage, int subStage)
	{
		selectStage(player, stage, subStage);
		Engine.Wait(1.5f);
	}

	/// <summary>Picks the stage in stage select and taps Start; its scenes load in the frames after.</summary>
	protected void selectStage(int player, int stage, int subStage)
	{
		Mgr = startAtTitle();
		tap("Start");
		Engine.Wait(2.0f);
		tap("Player" + player);
		Engine.Wait(2.0f);
		StageSelectManager select = find<StageSelectManager>();
		select.gameObject.SendMessage(stage == 0 ? "selectStageEx" : "selectStage0" + stage);
		select.gameObject.SendMessage("selectSubStage0" + subStage);
		Engine.Wait(0.5f);
		tap("Start");
	}

	protected static bool exists(string tag) { return GameObject.FindGameObjectWithTag(tag) != null; }

	/// <summary>Runs the battle until the game manager reaches the state, for at most the seconds given.</summary>
	protected static GameManager waitFor(GameManager.STATE state, float seconds)
	{
		GameManager game = find<GameManager>();
		for (float t = 0; t < seconds && game.State != state; t += 0.5f) Engine.Wait(0.5f);
		return game;
	}

	/// <summary>The first enemy that has arrived, stood in front of the player.</summary>
	protected static NPCController enemyInFront()
	{
		NPCController npc = null;
		for (int i = 0; i < 30 && (npc == null || !npc.IsArrive()); i++)
		{
			Engine.Wait(0.5f);
			npc = find<NPCController>();
		}
		Transform player = find<PlayerController>().transform;
		npc.transform.position = player.position + player.forward * 1.5f;
		return npc;
	}
}
