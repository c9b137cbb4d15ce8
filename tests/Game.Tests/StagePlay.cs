using UnityEngine;

/// <summary>
/// Starts a stage as StageSelectManager.startGame does: a first try of a sub-stage other than 2
/// goes through the story before the battle, anything else straight to the battle.
/// </summary>
public abstract class StagePlay : Play
{
	protected SceneManager Mgr;

	protected void startStage(int player, int stage, int subStage)
	{
		Mgr = startAtTitle();
		Mgr.setPlayer((SceneManager.PLAYER)(player - 1));
		Mgr.setStage(stage, subStage);
		SaveDataManager save = SaveDataManager.getInstance();
		bool story = stage != 0 && subStage != 2 && save.getDataAsInt(save.getKeyIsClearStage(player, stage, subStage)) == 0;
		Mgr.changeScene(story ? SceneManager.SCENE.STORY_BEFORE_BATTLE : SceneManager.SCENE.MAIN_GAME);
		Engine.Wait(1.5f);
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
