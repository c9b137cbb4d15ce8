/*
 * Shows help pages one at a time. Start fills each page's label from HelpAsset in order, then
 * updateGUI shows the current page, hides the buttons that would leave the range and writes a
 * counter such as 2/5.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour 
{
    private SceneManager SceneMgr;

    public HelpAsset HelpMessage;

    private int Page;
    public GameObject[] Pages;
    public GameObject NextButton;
    public GameObject PrevButton;

    public UILabel LabelPage;
 
    // Use this for initialization
	void Start () 
    {
        Page = 0;
        init();
        // Found before updateGUI runs, because updateGUI calls checkSound on it.
        SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
        updateGUI();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void updateGUI()
    {
        foreach (GameObject Obj in Pages)
        {
            Obj.SetActive(false);
        }
        Pages[Page].SetActive(true);

        if (Page == 0)
        {
            PrevButton.SetActive(false);
        }
        else
        {
            PrevButton.SetActive(true);
        }

        if (Page >= Pages.Length-1)
        {
            NextButton.SetActive(false);
        }
        else
        {
            NextButton.SetActive(true);
        }

        LabelPage.text = (Page + 1).ToString() + "/" + Pages.Length;
        SceneMgr.checkSound();
    }

    public void init()
    {
        int n = 0;
        foreach (GameObject Obj in Pages)
        {
            // Page i takes HelpMessage.Data[i], so Data needs at least as many entries as Pages.
            Obj.GetComponentInChildren<UILabel>().text = HelpMessage.Data[n].Message;
            n++;
        }
    }

    public void nextPage()
    {
        // Clamped to the last page, so extra presses keep the same page and only refresh the
        // display.
        Page = Mathf.Min(Pages.Length - 1, Page+1);
        updateGUI();
    }

    public void prevPage()
    {
        Page = Mathf.Max(0, Page - 1);
        updateGUI();
    }

    public void back()
    {
        SceneMgr.changeScene(SceneManager.SCENE.TITLE, false);
    }
}
