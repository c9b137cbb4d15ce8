/*
 * Menu screen whose public methods, wired to buttons, each ask the scene manager to switch to one
 * scene: status, gallery, back number, its credit roll, or title. Every call passes false as
 * changeScene's second argument.
 */
using UnityEngine;

/// <summary>
/// メモリー画面: ステイタス、ギャラリー、裏スト、裏スト用クレジットへ
/// </summary>
public class MemoryManager : MonoBehaviour
{
	private SceneManager	SceneMgr;
	
	void Start ()
	{
		// The button methods use this cached reference, so they rely on Start having run first.
		SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
	}
	
	void Update ()
	{
	
	}
	
	public void changeSceneStatus()
	{
		SceneMgr.changeScene( SceneManager.SCENE.STATUS, false );
	}
	
	public void changeSceneGallery()
	{
		SceneMgr.changeScene( SceneManager.SCENE.GALLERY, false );
	}
	
	public void changeSceneBackNumber()
	{
		SceneMgr.changeScene( SceneManager.SCENE.BACK_NUMBER, false );
	}
	
	public void changeSceneCredit()
	{
		SceneMgr.changeScene( SceneManager.SCENE.CREDIT_BACK_NUMBER, false );
	}
	
	public void back()
	{
		SceneMgr.changeScene( SceneManager.SCENE.TITLE, false );
	}
}
