/*
 * Title screen menu: Start finds the tagged SceneManager object, creating it from the
 * SceneManagerObj prefab when none exists, and each public method asks it to change scene; only
 * startGame passes true as the second argument.
 */
using UnityEngine;

public class TitleManager : MonoBehaviour
{
	public	GameObject	SceneManagerObj;
	private SceneManager	SceneMgr;
	
	void Start ()
	{
		GameObject sceneMgrObj	= GameObject.FindGameObjectWithTag("SceneManager");
		if( sceneMgrObj == null )
		{
			sceneMgrObj	= Instantiate( SceneManagerObj ) as GameObject;
		}
		SceneMgr = sceneMgrObj.GetComponent<SceneManager>();
	}
	
	void Update ()
	{
	
	}
	
	public void startGame()
	{
		SceneMgr.changeScene( SceneManager.SCENE.CHARACTER_SELECT, true );
	}
	
	public void changeSceneSetting()
	{
		SceneMgr.changeScene( SceneManager.SCENE.SETTING, false );
	}
	
	public void changeSceneMemory()
	{
		SceneMgr.changeScene( SceneManager.SCENE.MEMORY, false );
	}
	
	public void changeSceneHelp()
	{
		SceneMgr.changeScene( SceneManager.SCENE.HELP, false );
	}
}
