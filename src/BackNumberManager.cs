/*
 * Runs the story replay screen: it pages through one player's episodes eight at a time and fills
 * eight entry components from save data. Start loads the save, then either restores the page and
 * player kept on the scene manager or falls back to player 2, page 0. Every player or page change
 * goes through setPage, which clamps the page to 0 to 2, toggles the arrow objects and calls
 * setElement. setElement reads clear flags, passes them to each entry's setData, and writes the
 * page and player back to the scene manager so that a later visit reopens the same view.
 */
using UnityEngine;

public class BackNumberManager : MonoBehaviour {

    /// <summary>
    /// Assigned and loaded in Start. setElement reads clear flags from it, so no page can be drawn
    /// before Start has run.
    /// </summary>
    private SaveDataManager Save;

    /// <summary>
    /// Found by tag in Start. It keeps the page and player across scene changes and performs the
    /// scene switch in back.
    /// </summary>
    private SceneManager SceneMgr;

    /// <summary>
    /// Eight entry slots per page. Slots 01 to 04 show sub-stories 1 to 4 of the page's first
    /// story, and slots 05 to 08 show those of its second story.
    /// </summary>
    public BackNumberElement BackNumberElem01;
    public BackNumberElement BackNumberElem02;
    public BackNumberElement BackNumberElem03;
    public BackNumberElement BackNumberElem04;
    public BackNumberElement BackNumberElem05;
    public BackNumberElement BackNumberElem06;
    public BackNumberElement BackNumberElem07;
    public BackNumberElement BackNumberElem08;

    /// <summary>
    /// Strings read by each entry's setData. An open entry's label is a story name followed by a
    /// sub-story name, and StoryNameNotOpen replaces both for a locked entry.
    /// </summary>
    public string StoryName01;
    public string StoryName02;
    public string StoryName03;
    public string StoryName04;
    public string StoryName05;
    public string StoryName06;
    public string SubStoryName01;
    public string SubStoryName02;
    public string SubStoryName03;
    public string SubStoryName04;
    public string StoryNameNotOpen;

    /// <summary>
    /// Arrow objects that setPage hides at the ends of the page range and shows otherwise.
    /// </summary>
    public GameObject NextPage;
    public GameObject PrevPage;

    /// <summary>
    /// setElement sets the header from one of the three HeaderNamePlayer strings by PlayerId.
    /// LabelPage shows the page as "n/3".
    /// </summary>
    public UILabel LabelHeader;
    public string HeaderNamePlayer01;
    public string HeaderNamePlayer02;
    public string HeaderNamePlayer03;
    public UILabel LabelPage;

    /// <summary>
    /// Expected to be 1 to 3. Any other value makes setElement skip the header and all entries,
    /// though it still stores the page and player and updates the page label.
    /// </summary>
    private int PlayerId;

    /// <summary>
    /// Zero-based page, held in 0 to 2 by setPage.
    /// </summary>
    private int Page;
    
    // Use this for initialization
	void Start () {
        // The save is loaded before any setPage call, because setPage ends in setElement, which
        // reads clear flags from it.
        Save = SaveDataManager.getInstance();
        Save.Load();

        SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();

        // A negative page or player from the scene manager means no view was stored, so both must
        // be non-negative for a restore. Otherwise the screen opens on player 2, page 0. A
        // restored page still passes through setPage's clamp, so a stored 5 would show page 2.
        if(SceneMgr.getBackNumberPage() >= 0 && SceneMgr.getBackNumberPlayerId() >= 0)
        {
            PlayerId = SceneMgr.getBackNumberPlayerId();
            setPage(SceneMgr.getBackNumberPage());
        }
        else
        {
            PlayerId = 2;
            setPage(0);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {

    }

    /// <summary>
    /// Fills all eight entries for the current PlayerId and Page. An entry is open when its clear
    /// flag reads exactly 1 and locked for any other value. Pages 0, 1 and 2 hold stories 1 and 2,
    /// 3 and 4, and 5 and 6. The flag keys name the stage that playStory will load, not the story
    /// number.
    /// </summary>
    void setElement()
    {
        Debug.Log("page:" + Page + " Player:" + PlayerId);

        // Each player case first sets the header, then fills the slots for the current page. A
        // page outside 0 to 2 matches no case and leaves the entries as they were.
        switch (PlayerId)
        {
            case 1:
                LabelHeader.text = HeaderNamePlayer01;
                switch (Page)
                {
                    case 0:
                        // Player 1 story 1 is stage 1 in the flag keys. Sub-stories 1, 2 and 3
                        // check the flags for sub-stages 1, 3 and 4, the same numbers playStory
                        // loads.
                        if(Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_1_1) == 1)
                        {
                            BackNumberElem01.setData(1, 1, 1, true);
                        }
                        else
                        {
                            BackNumberElem01.setData(1, 1, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_1_3) == 1)
                        {
                            BackNumberElem02.setData(1, 1, 2, true);
                        }
                        else
                        {
                            BackNumberElem02.setData(1, 1, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_1_4) == 1)
                        {
                            BackNumberElem03.setData(1, 1, 3, true);
                        }
                        else
                        {
                            BackNumberElem03.setData(1, 1, 3, false);
                        }

                        // Sub-stories 3 and 4 share the sub-stage 4 flag, so both entries unlock
                        // together. The same pairing repeats for every story below.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_1_4) == 1)
                        {
                            BackNumberElem04.setData(1, 1, 4, true);
                        }
                        else
                        {
                            BackNumberElem04.setData(1, 1, 4, false);
                        }

                        // Slots 05 to 08 hold player 1 story 2, which is stage 3 in the flag keys,
                        // matching playStory's mapping for player 1.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_3_1) == 1)
                        {
                            BackNumberElem05.setData(1, 2, 1, true);
                        }
                        else
                        {
                            BackNumberElem05.setData(1, 2, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_3_3) == 1)
                        {
                            BackNumberElem06.setData(1, 2, 2, true);
                        }
                        else
                        {
                            BackNumberElem06.setData(1, 2, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_3_4) == 1)
                        {
                            BackNumberElem07.setData(1, 2, 3, true);
                        }
                        else
                        {
                            BackNumberElem07.setData(1, 2, 3, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_3_4) == 1)
                        {
                            BackNumberElem08.setData(1, 2, 4, true);
                        }
                        else
                        {
                            BackNumberElem08.setData(1, 2, 4, false);
                        }
                        break;
                    case 1:
                        // Page 1 for player 1: story 3 reads the stage 2 flags and story 4 reads
                        // the stage 4 flags.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_2_1) == 1)
                        {
                            BackNumberElem01.setData(1, 3, 1, true);
                        }
                        else
                        {
                            BackNumberElem01.setData(1, 3, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_2_3) == 1)
                        {
                            BackNumberElem02.setData(1, 3, 2, true);
                        }
                        else
                        {
                            BackNumberElem02.setData(1, 3, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_2_4) == 1)
                        {
                            BackNumberElem03.setData(1, 3, 3, true);
                        }
                        else
                        {
                            BackNumberElem03.setData(1, 3, 3, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_2_4) == 1)
                        {
                            BackNumberElem04.setData(1, 3, 4, true);
                        }
                        else
                        {
                            BackNumberElem04.setData(1, 3, 4, false);
                        }

                        // Story 4 is stage 4 for every player, since playStory keeps stories 4 to
                        // 6 on their own stage number.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_4_1) == 1)
                        {
                            BackNumberElem05.setData(1, 4, 1, true);
                        }
                        else
                        {
                            BackNumberElem05.setData(1, 4, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_4_3) == 1)
                        {
                            BackNumberElem06.setData(1, 4, 2, true);
                        }
                        else
                        {
                            BackNumberElem06.setData(1, 4, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_4_4) == 1)
                        {
                            BackNumberElem07.setData(1, 4, 3, true);
                        }
                        else
                        {
                            BackNumberElem07.setData(1, 4, 3, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_4_4) == 1)
                        {
                            BackNumberElem08.setData(1, 4, 4, true);
                        }
                        else
                        {
                            BackNumberElem08.setData(1, 4, 4, false);
                        }
                        break;
                    case 2:
                        // Page 2 for player 1: story 5 reads the stage 5 flags in slots 01 to 04.
                        // Story 6 has only two entries, in slots 05 and 06.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_5_1) == 1)
                        {
                            BackNumberElem01.setData(1, 5, 1, true);
                        }
                        else
                        {
                            BackNumberElem01.setData(1, 5, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_5_3) == 1)
                        {
                            BackNumberElem02.setData(1, 5, 2, true);
                        }
                        else
                        {
                            BackNumberElem02.setData(1, 5, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_5_4) == 1)
                        {
                            BackNumberElem03.setData(1, 5, 3, true);
                        }
                        else
                        {
                            BackNumberElem03.setData(1, 5, 3, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_5_4) == 1)
                        {
                            BackNumberElem04.setData(1, 5, 4, true);
                        }
                        else
                        {
                            BackNumberElem04.setData(1, 5, 4, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_6_1) == 1)
                        {
                            BackNumberElem05.setData(1, 6, 1, true);
                        }
                        else
                        {
                            BackNumberElem05.setData(1, 6, 1, false);
                        }

                        // Slot 06 is story 6 sub-story 2. setData labels it with SubStoryName04,
                        // and playStory opens the after-battle scene for it. It checks the same
                        // stage 6 sub-stage 1 flag as slot 05, so both entries open together.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_1_6_1) == 1)
                        {
                            BackNumberElem06.setData(1, 6, 2, true);
                        }
                        else
                        {
                            BackNumberElem06.setData(1, 6, 2, false);
                        }
                        
                        // No story fills slots 07 and 08 on page 2, so isExist false makes setData
                        // hide them. On pages 0 and 1, isExist defaults to true, which makes
                        // setData show them again.
                        BackNumberElem07.setData(1, 6, 3, false, false);
                        BackNumberElem08.setData(1, 6, 4, false, false);
                        break;
                }
                break;

            case 2:
                // Player 2 uses the same layout as player 1, but with its own stage order for
                // stories 1 and 2.
                LabelHeader.text = HeaderNamePlayer02;
                switch (Page)
                {
                    case 0:
                        // Player 2 story 1 reads the stage 3 flags, matching playStory, which
                        // sends player 2 story 1 to stage 3.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_3_1) == 1)
                        {
                            BackNumberElem01.setData(2, 1, 1, true);
                        }
                        else
                        {
                            BackNumberElem01.setData(2, 1, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_3_3) == 1)
                        {
                            BackNumberElem02.setData(2, 1, 2, true);
                        }
                        else
                        {
                            BackNumberElem02.setData(2, 1, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_3_4) == 1)
                        {
                            BackNumberElem03.setData(2, 1, 3, true);
                        }
                        else
                        {
                            BackNumberElem03.setData(2, 1, 3, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_3_4) == 1)
                        {
                            BackNumberElem04.setData(2, 1, 4, true);
                        }
                        else
                        {
                            BackNumberElem04.setData(2, 1, 4, false);
                        }

                        // Slots 05 to 08 hold player 2 story 2, which is stage 1 in the flag keys.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_1_1) == 1)
                        {
                            BackNumberElem05.setData(2, 2, 1, true);
                        }
                        else
                        {
                            BackNumberElem05.setData(2, 2, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_1_3) == 1)
                        {
                            BackNumberElem06.setData(2, 2, 2, true);
                        }
                        else
                        {
                            BackNumberElem06.setData(2, 2, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_1_4) == 1)
                        {
                            BackNumberElem07.setData(2, 2, 3, true);
                        }
                        else
                        {
                            BackNumberElem07.setData(2, 2, 3, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_1_4) == 1)
                        {
                            BackNumberElem08.setData(2, 2, 4, true);
                        }
                        else
                        {
                            BackNumberElem08.setData(2, 2, 4, false);
                        }
                        break;
                    case 1:
                        // Page 1 for player 2: story 3 reads the stage 2 flags and story 4 reads
                        // the stage 4 flags, as for player 1.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_2_1) == 1)
                        {
                            BackNumberElem01.setData(2, 3, 1, true);
                        }
                        else
                        {
                            BackNumberElem01.setData(2, 3, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_2_3) == 1)
                        {
                            BackNumberElem02.setData(2, 3, 2, true);
                        }
                        else
                        {
                            BackNumberElem02.setData(2, 3, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_2_4) == 1)
                        {
                            BackNumberElem03.setData(2, 3, 3, true);
                        }
                        else
                        {
                            BackNumberElem03.setData(2, 3, 3, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_2_4) == 1)
                        {
                            BackNumberElem04.setData(2, 3, 4, true);
                        }
                        else
                        {
                            BackNumberElem04.setData(2, 3, 4, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_4_1) == 1)
                        {
                            BackNumberElem05.setData(2, 4, 1, true);
                        }
                        else
                        {
                            BackNumberElem05.setData(2, 4, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_4_3) == 1)
                        {
                            BackNumberElem06.setData(2, 4, 2, true);
                        }
                        else
                        {
                            BackNumberElem06.setData(2, 4, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_4_4) == 1)
                        {
                            BackNumberElem07.setData(2, 4, 3, true);
                        }
                        else
                        {
                            BackNumberElem07.setData(2, 4, 3, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_4_4) == 1)
                        {
                            BackNumberElem08.setData(2, 4, 4, true);
                        }
                        else
                        {
                            BackNumberElem08.setData(2, 4, 4, false);
                        }
                        break;
                    case 2:
                        // Page 2 for player 2 has the same shape as player 1's: four entries for
                        // story 5 and two for story 6.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_5_1) == 1)
                        {
                            BackNumberElem01.setData(2, 5, 1, true);
                        }
                        else
                        {
                            BackNumberElem01.setData(2, 5, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_5_3) == 1)
                        {
                            BackNumberElem02.setData(2, 5, 2, true);
                        }
                        else
                        {
                            BackNumberElem02.setData(2, 5, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_5_4) == 1)
                        {
                            BackNumberElem03.setData(2, 5, 3, true);
                        }
                        else
                        {
                            BackNumberElem03.setData(2, 5, 3, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_5_4) == 1)
                        {
                            BackNumberElem04.setData(2, 5, 4, true);
                        }
                        else
                        {
                            BackNumberElem04.setData(2, 5, 4, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_6_1) == 1)
                        {
                            BackNumberElem05.setData(2, 6, 1, true);
                        }
                        else
                        {
                            BackNumberElem05.setData(2, 6, 1, false);
                        }

                        // As with player 1, the second story 6 entry checks the sub-stage 1 flag.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_2_6_1) == 1)
                        {
                            BackNumberElem06.setData(2, 6, 2, true);
                        }
                        else
                        {
                            BackNumberElem06.setData(2, 6, 2, false);
                        }

                        // The two unused slots are hidden here as well.
                        BackNumberElem07.setData(2, 6, 3, false, false);
                        BackNumberElem08.setData(2, 6, 4, false, false);
                        break;
                }
                break;

            case 3:
                // Player 3 reorders stories 1 to 3 onto stages 2, 3 and 1.
                LabelHeader.text = HeaderNamePlayer03;
                switch (Page)
                {
                    case 0:
                        // Player 3 story 1 reads the stage 2 flags.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_2_1) == 1)
                        {
                            BackNumberElem01.setData(3, 1, 1, true);
                        }
                        else
                        {
                            BackNumberElem01.setData(3, 1, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_2_3) == 1)
                        {
                            BackNumberElem02.setData(3, 1, 2, true);
                        }
                        else
                        {
                            BackNumberElem02.setData(3, 1, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_2_4) == 1)
                        {
                            BackNumberElem03.setData(3, 1, 3, true);
                        }
                        else
                        {
                            BackNumberElem03.setData(3, 1, 3, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_2_4) == 1)
                        {
                            BackNumberElem04.setData(3, 1, 4, true);
                        }
                        else
                        {
                            BackNumberElem04.setData(3, 1, 4, false);
                        }

                        // Slots 05 to 08 hold player 3 story 2, which is stage 3 in the flag keys.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_3_1) == 1)
                        {
                            BackNumberElem05.setData(3, 2, 1, true);
                        }
                        else
                        {
                            BackNumberElem05.setData(3, 2, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_3_3) == 1)
                        {
                            BackNumberElem06.setData(3, 2, 2, true);
                        }
                        else
                        {
                            BackNumberElem06.setData(3, 2, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_3_4) == 1)
                        {
                            BackNumberElem07.setData(3, 2, 3, true);
                        }
                        else
                        {
                            BackNumberElem07.setData(3, 2, 3, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_3_4) == 1)
                        {
                            BackNumberElem08.setData(3, 2, 4, true);
                        }
                        else
                        {
                            BackNumberElem08.setData(3, 2, 4, false);
                        }
                        break;
                    case 1:
                        // Player 3 story 3 is stage 1 in the flag keys, matching playStory.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_1_1) == 1)
                        {
                            BackNumberElem01.setData(3, 3, 1, true);
                        }
                        else
                        {
                            BackNumberElem01.setData(3, 3, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_1_3) == 1)
                        {
                            BackNumberElem02.setData(3, 3, 2, true);
                        }
                        else
                        {
                            BackNumberElem02.setData(3, 3, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_1_4) == 1)
                        {
                            BackNumberElem03.setData(3, 3, 3, true);
                        }
                        else
                        {
                            BackNumberElem03.setData(3, 3, 3, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_1_4) == 1)
                        {
                            BackNumberElem04.setData(3, 3, 4, true);
                        }
                        else
                        {
                            BackNumberElem04.setData(3, 3, 4, false);
                        }

                        // Story 4 again reads the stage 4 flags.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_4_1) == 1)
                        {
                            BackNumberElem05.setData(3, 4, 1, true);
                        }
                        else
                        {
                            BackNumberElem05.setData(3, 4, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_4_3) == 1)
                        {
                            BackNumberElem06.setData(3, 4, 2, true);
                        }
                        else
                        {
                            BackNumberElem06.setData(3, 4, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_4_4) == 1)
                        {
                            BackNumberElem07.setData(3, 4, 3, true);
                        }
                        else
                        {
                            BackNumberElem07.setData(3, 4, 3, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_4_4) == 1)
                        {
                            BackNumberElem08.setData(3, 4, 4, true);
                        }
                        else
                        {
                            BackNumberElem08.setData(3, 4, 4, false);
                        }
                        break;
                    case 2:
                        // Page 2 for player 3 follows the same layout as the other players, with
                        // story 6 in two slots and the last two hidden.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_5_1) == 1)
                        {
                            BackNumberElem01.setData(3, 5, 1, true);
                        }
                        else
                        {
                            BackNumberElem01.setData(3, 5, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_5_3) == 1)
                        {
                            BackNumberElem02.setData(3, 5, 2, true);
                        }
                        else
                        {
                            BackNumberElem02.setData(3, 5, 2, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_5_4) == 1)
                        {
                            BackNumberElem03.setData(3, 5, 3, true);
                        }
                        else
                        {
                            BackNumberElem03.setData(3, 5, 3, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_5_4) == 1)
                        {
                            BackNumberElem04.setData(3, 5, 4, true);
                        }
                        else
                        {
                            BackNumberElem04.setData(3, 5, 4, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_6_1) == 1)
                        {
                            BackNumberElem05.setData(3, 6, 1, true);
                        }
                        else
                        {
                            BackNumberElem05.setData(3, 6, 1, false);
                        }

                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.IS_CLEAR_STAGE_3_6_1) == 1)
                        {
                            BackNumberElem06.setData(3, 6, 2, true);
                        }
                        else
                        {
                            BackNumberElem06.setData(3, 6, 2, false);
                        }

                        BackNumberElem07.setData(3, 6, 3, false, false);
                        BackNumberElem08.setData(3, 6, 4, false, false);
                        break;
                }
                break;
        }

        // The view is written back on every refresh, so Start can reopen this page and player when
        // the screen is entered again.
        SceneMgr.setBackNumberPage(Page);
        SceneMgr.setBackNumberPlayerId(PlayerId);
        SceneMgr.checkSound();

        // Page is zero-based, so page 0 shows "1/3" and page 2 shows "3/3". The total of three
        // matches the clamp in setPage.
        LabelPage.text = (Page + 1) + "/3";
    }

    /// <summary>
    /// The player buttons set PlayerId and always return to the first page. Going through setPage
    /// also redraws the header and entries.
    /// </summary>
    public void changePlayer01()
    {
        PlayerId = 1;
        setPage(0);
    }

    public void changePlayer02()
    {
        PlayerId = 2;
        setPage(0);
    }

    public void changePlayer03()
    {
        PlayerId = 3;
        setPage(0);
    }

    /// <summary>
    /// No bounds check is needed here, because setPage clamps: asking for the next page while on
    /// page 2 stays on page 2 and redraws it.
    /// </summary>
    public void nextPage()
    {
        setPage(Page + 1);
    }

    /// <summary>
    /// Same as nextPage: asking for the previous page while on page 0 stays on page 0.
    /// </summary>
    public void prevPage()
    {
        setPage(Page - 1);
    }

    /// <summary>
    /// Clamps the page and sets arrow visibility in one pass. A request of 5 becomes 2 with the
    /// next arrow hidden, and -1 becomes 0 with the previous arrow hidden. A request of 1 keeps
    /// both arrows shown. The two checks are independent, so one of each pair of branches runs on
    /// every call.
    /// </summary>
    public void setPage(int page)
    {
        Page = page;

        if (Page >= 2)
        {
            Page = 2;
            NextPage.gameObject.SetActive(false);
        }
        else
        {
            NextPage.gameObject.SetActive(true);
        }

        if (Page <= 0)
        {
            Page = 0;
            PrevPage.gameObject.SetActive(false);
        }
        else
        {
            PrevPage.gameObject.SetActive(true);
        }

        // Redraw runs last, after Page is within range, since setElement has no case for other
        // pages.
        setElement();
    }

    /// <summary>
    /// Leaves for the memory scene, passing false as changeScene's second argument, where playStory
    /// passes true.
    /// </summary>
    public void back()
    {
        SceneMgr.changeScene(SceneManager.SCENE.MEMORY, false);
    }
}
