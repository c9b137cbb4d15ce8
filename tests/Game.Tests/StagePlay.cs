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
}
