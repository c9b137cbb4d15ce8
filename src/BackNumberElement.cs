/*
 * Drives one entry in a list of replayable story episodes. A manager fills the entry through
 * setData with a player, a story, a sub-story and an unlock flag. The entry then shows a composed
 * title, shows a locked placeholder, or hides itself. When the entry is picked, playStory turns
 * the stored ids into a player, a stage and a sub-stage on the scene manager, then switches to the
 * before-battle or the after-battle story scene. setData uses only the ids and BackNumberMgr's
 * strings, while playStory needs SceneMgr, which Start looks up by tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackNumberElement : MonoBehaviour {

	/// <summary>
	/// Found in Start through the "SceneManager" tag. Only playStory uses it, so setData works even
	/// before Start has run.
	/// </summary>
	private SceneManager SceneMgr;

    public BackNumberManager BackNumberMgr;

    /// <summary>
    /// PlayerId, StoryId and SubStoryId are set by setData and read later by playStory. They keep
    /// the values as passed, before any display remapping.
    /// </summary>
    private int PlayerId;

    private int StoryId;
    
    private int SubStoryId;

    /// <summary>
    /// Unlock flag from the last setData call.
    /// </summary>
    private bool IsOpen;

	// Use this for initialization
	void Start () {
		SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Sets up the entry in one of three ways. An open entry that exists shows the story name
    /// followed by the sub-story name, with its collider on. An entry that exists but is locked
    /// shows StoryNameNotOpen, with its collider off. An entry that doesn't exist deactivates the
    /// GameObject, whatever isOpen is.
    /// </summary>
    public void setData(int playerId, int storyId, int subStoryId, bool isOpen, bool isExist = true)
    {
        string storyText = string.Empty;
        PlayerId = playerId;
        StoryId = storyId;
        SubStoryId = subStoryId;

        // For story 6, a sub-story of 2 or more changes only the local parameter used for the
        // title, to 4. Story 6 sub-story 2 is therefore labelled with SubStoryName04, while the
        // field SubStoryId keeps 2 for playStory.
        if(StoryId == 6)
        {
            if(SubStoryId >= 2)
            {
                subStoryId = 4;
            }
        }

        IsOpen = isOpen;

        if(IsOpen && isExist)
        {
            // A story id outside 1 to 6 leaves storyText empty, and a sub-story id outside 1 to 4
            // adds nothing, so the label can hold only one part or be empty.
            switch (StoryId)
            {
                case 1:
                    storyText = BackNumberMgr.StoryName01;
                    break;
                case 2:
                    storyText = BackNumberMgr.StoryName02;
                    break;
                case 3:
                    storyText = BackNumberMgr.StoryName03;
                    break;
                case 4:
                    storyText = BackNumberMgr.StoryName04;
                    break;
                case 5:
                    storyText = BackNumberMgr.StoryName05;
                    break;
                case 6:
                    storyText = BackNumberMgr.StoryName06;
                    break;
            }

            switch (subStoryId)
            {
                case 1:
                    storyText += BackNumberMgr.SubStoryName01;
                    break;
                case 2:
                    storyText += BackNumberMgr.SubStoryName02;
                    break;
                case 3:
                    storyText += BackNumberMgr.SubStoryName03;
                    break;
                case 4:
                    storyText += BackNumberMgr.SubStoryName04;
                    break;
            }

            // The object is activated again here because an earlier call with isExist false may
            // have hidden it.
            gameObject.SetActive(true);
            gameObject.GetComponent<UILabel>().text = storyText;
            gameObject.GetComponent<Collider>().enabled = true;
        }
        else if(isExist)
        {
            gameObject.SetActive(true);
            gameObject.GetComponent<UILabel>().text = BackNumberMgr.StoryNameNotOpen;
            gameObject.GetComponent<Collider>().enabled = false;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Needs Start to have run so that SceneMgr is set. The before-battle scene and sub-stage 0
    /// stay in effect for any id pair that the switches below don't match.
    /// </summary>
    public void playStory()
    {
        SceneManager.SCENE nextScene = SceneManager.SCENE.STORY_BACK_NUMBER_BEFORE_BATTLE;

        int subStageId = 0;

        // Stories 4 to 6 keep their own number as the stage; only stories 1 to 3 are reordered per
        // player.
        int stageId = StoryId;

        // Each player maps stories 1 to 3 onto stages in its own order. For example, player 2
        // story 1 plays stage 3 and player 3 story 1 plays stage 2. A PlayerId outside 1 to 3 sets
        // no player and leaves stageId equal to StoryId.
        switch (PlayerId)
        {
            case 1:
                SceneMgr.setPlayer(SceneManager.PLAYER.PLAYER1);
                switch (StoryId)
                {
                    case 1:
                        stageId = 1;
                        break;

                    case 2:
                        stageId = 3;
                        break;

                    case 3:
                        stageId = 2;
                        break;
                }
                break;

            case 2:
                SceneMgr.setPlayer(SceneManager.PLAYER.PLAYER2);
                switch (StoryId)
                {
                    case 1:
                        stageId = 3;
                        break;

                    case 2:
                        stageId = 1;
                        break;

                    case 3:
                        stageId = 2;
                        break;
                }
                break;

            case 3:
                SceneMgr.setPlayer(SceneManager.PLAYER.PLAYER3);
                switch (StoryId)
                {
                    case 1:
                        stageId = 2;
                        break;

                    case 2:
                        stageId = 3;
                        break;

                    case 3:
                        stageId = 1;
                        break;
                }
                break;
        }

        switch(StoryId)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                // Sub-stories 1, 2 and 3 map to sub-stages 1, 3 and 4. Sub-story 4 reuses
                // sub-stage 4 but opens the after-battle scene. For example, player 1 story 2
                // sub-story 4 gives stage 3, sub-stage 4, after battle.
                switch (SubStoryId)
                {
                    case 1:
                        subStageId = 1;
                        break;

                    case 2:
                        subStageId = 3;
                        break;

                    case 3:
                        subStageId = 4;
                        break;

                    case 4:
                        subStageId = 4;
                        nextScene = SceneManager.SCENE.STORY_BACK_NUMBER_AFTER_BATTLE;
                        break;
                }
                break;

            case 6:
                // Story 6 has two entries, both on sub-stage 1: the first opens before the battle
                // and the second after it.
                switch (SubStoryId)
                {
                    case 1:
                        subStageId = 1;
                        break;

                    case 2:
                        subStageId = 1;
                        nextScene = SceneManager.SCENE.STORY_BACK_NUMBER_AFTER_BATTLE;
                        break;
                }
                break;
        }

        // Player and stage are both stored on SceneMgr before the scene change is requested.
        SceneMgr.setStage(stageId, subStageId);

        if (nextScene != SceneManager.SCENE.STORY_BACK_NUMBER_AFTER_BATTLE)
        {
            SceneMgr.changeScene(SceneManager.SCENE.STORY_BACK_NUMBER_BEFORE_BATTLE, true);
        }
        else
        {
            SceneMgr.changeScene(SceneManager.SCENE.STORY_BACK_NUMBER_AFTER_BATTLE, true);
        }
    }
}
