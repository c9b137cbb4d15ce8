/*
 * Shows each player's total grade as a percentage. On a choice, it stores the chosen player on the
 * scene manager and opens stage select. The save is loaded in Start before the grades are read.
 */
using UnityEngine;

public class CharacterSelectManager : MonoBehaviour {

    private SaveDataManager Save;
    private SceneManager SceneMgr;

    public UILabel LabelGrade1;
    public UILabel LabelGrade2;
    public UILabel LabelGrade3;

	// Use this for initialization
	void Start () {
        SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();

        Save = SaveDataManager.getInstance();
        Save.Load();

        LabelGrade1.text = Save.getTotalGrade(1).ToString() + "%";
        LabelGrade2.text = Save.getTotalGrade(2).ToString() + "%";
        LabelGrade3.text = Save.getTotalGrade(3).ToString() + "%";
	}
	
	// Update is called once per frame
	void Update () {

        // Holding the start button acts as a shortcut for choosing player 1.
        if (Input.GetButton("ButtonStart"))
        {
            choicePlayer01();
        }
	}

    /// <summary>
    /// Each choice sets the player before requesting the scene change to stage select.
    /// </summary>
    public void choicePlayer01()
    {
        SceneMgr.setPlayer(SceneManager.PLAYER.PLAYER1);
        SceneMgr.changeScene(SceneManager.SCENE.STAGE_SELECT, true);
    }

    public void choicePlayer02()
    {
        SceneMgr.setPlayer(SceneManager.PLAYER.PLAYER2);
        SceneMgr.changeScene(SceneManager.SCENE.STAGE_SELECT, true);
    }

    public void choicePlayer03()
    {
        SceneMgr.setPlayer(SceneManager.PLAYER.PLAYER3);
        SceneMgr.changeScene(SceneManager.SCENE.STAGE_SELECT, true);
    }

    public void back()
    {
        SceneMgr.changeScene(SceneManager.SCENE.TITLE, true);
    }
}
