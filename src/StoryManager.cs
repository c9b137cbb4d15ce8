/*
 * Plays a story page by page as a small state machine driven from Update. INIT picks a StoryAsset
 * from the StageManager by scene and player, MAIN_MESSAGE types out each page's message over time,
 * and DONE waits for input. nextPage and skip are the input entry points, and both can end in
 * nextScene, which leaves for the main game, credits, result or back-number scene depending on
 * flags set in init. Start finds both managers by tag, and this must happen before the first
 * Update runs init.
 */
using UnityEngine;

public class StoryManager : MonoBehaviour
{
	private SceneManager SceneMgr;
	private StageManager StageMgr;

	public	UILabel		NameLabel;
	public	UILabel		MessageLabel;
	public	UITexture	CharacterImageLeft;
	public	UITexture	CharacterImageRight;
	public	UILabel		DoneLabel;
	public	UILabel		SkipLabel;
	/// <summary>
	/// Characters revealed per second: the typed length is TextSpeed times the time spent on the
	/// current page.
	/// </summary>
	public 	float		TextSpeed = 10;
	
	private StoryAsset	TargetStory;
	private int			CurrentPage;
	private STATE		State;
	private string 		DisplayStr;
	private float		DisplayTime;
	private bool		IsDisplayDone;
	private bool		IsBeforeBattle;
	/// <summary>
	/// Set in init and read by nextScene to pick the destination scene.
	/// </summary>
	private bool		IsBackNumber;

	void Start ()
	{
		State = STATE.INIT;
		SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
		StageMgr = GameObject.FindGameObjectWithTag("Stage").GetComponent<StageManager>();
	}
	
	void Update ()
	{
		// INIT runs only once per Start, because init always moves State on to MAIN_MESSAGE or
		// DONE.
		switch( State )
		{
		case STATE.INIT:
			init();
			break;
		case STATE.MAIN_MESSAGE:
			stateMessage();
			break;
		case STATE.DONE:
			stateDone();
			break;
		default:
			break;
		}
	}

	void init()
	{
		// 各項目初期化
		CurrentPage				= 0;
		NameLabel.text			= string.Empty;
		MessageLabel.text		= string.Empty;
		CharacterImageLeft.enabled	= true;
		CharacterImageRight.enabled = true;
		NameLabel.enabled			= true;
		MessageLabel.enabled		= true;
		DoneLabel.enabled			= true;
		SkipLabel.gameObject.SetActive(true);
		// Set before the scene checks so that an unknown player or scene below can override it
		// with DONE.
		State					= STATE.MAIN_MESSAGE;

		// 戦闘前ストーリーかどうか判定
		if( SceneMgr.getCurrentScene() == SceneManager.SCENE.STORY_BEFORE_BATTLE )
		{
			// 操作キャラ情報を取得
			switch( SceneMgr.getPlayer() )
			{
			case SceneManager.PLAYER.PLAYER1:
				TargetStory = StageMgr.StoryBeforeBattlePlayer01;
				break;
			case SceneManager.PLAYER.PLAYER2:
				TargetStory = StageMgr.StoryBeforeBattlePlayer02;
				break;
			case SceneManager.PLAYER.PLAYER3:
				TargetStory = StageMgr.StoryBeforeBattlePlayer03;
				break;
			default :
				State = STATE.DONE;
				break;
			}
		}
		// 戦闘後ストーリーかどうか判定
		else if( SceneMgr.getCurrentScene() == SceneManager.SCENE.STORY_AFTER_BATTLE )
		{
			// 操作キャラ情報を取得
			switch( SceneMgr.getPlayer() )
			{
			case SceneManager.PLAYER.PLAYER1:
				TargetStory = StageMgr.StoryAfterBattlePlayer01;
				break;
			case SceneManager.PLAYER.PLAYER2:
				TargetStory = StageMgr.StoryAfterBattlePlayer02;
				break;
			case SceneManager.PLAYER.PLAYER3:
				TargetStory = StageMgr.StoryAfterBattlePlayer03;
				break;
			default :
				State = STATE.DONE;
				break;
			}
		}
		else if( SceneMgr.getCurrentScene() == SceneManager.SCENE.STORY_BACK_NUMBER_BEFORE_BATTLE )
		{
			// 操作キャラ情報を取得
			switch( SceneMgr.getPlayer() )
			{
			case SceneManager.PLAYER.PLAYER1:
				TargetStory = StageMgr.StoryBeforeBattlePlayer01;
				break;
			case SceneManager.PLAYER.PLAYER2:
				TargetStory = StageMgr.StoryBeforeBattlePlayer02;
				break;
			case SceneManager.PLAYER.PLAYER3:
				TargetStory = StageMgr.StoryBeforeBattlePlayer03;
				break;
			default :
				State = STATE.DONE;
				break;
			}
		}
		else if( SceneMgr.getCurrentScene() == SceneManager.SCENE.STORY_BACK_NUMBER_AFTER_BATTLE )
		{
			// 操作キャラ情報を取得
			switch( SceneMgr.getPlayer() )
			{
			case SceneManager.PLAYER.PLAYER1:
				TargetStory = StageMgr.StoryAfterBattlePlayer01;
				break;
			case SceneManager.PLAYER.PLAYER2:
				TargetStory = StageMgr.StoryAfterBattlePlayer02;
				break;
			case SceneManager.PLAYER.PLAYER3:
				TargetStory = StageMgr.StoryAfterBattlePlayer03;
				break;
			default :
				State = STATE.DONE;
				break;
			}
		}
		else
		{
			State = STATE.DONE;
		}
		
		// 現在のシーンを保存しておく
		if( SceneMgr.getScene() == SceneManager.SCENE.STORY_BEFORE_BATTLE
			|| SceneMgr.getScene() == SceneManager.SCENE.STORY_BACK_NUMBER_BEFORE_BATTLE )
		{
			IsBeforeBattle = true;
		}
		else
		{
			IsBeforeBattle = false;
		}
		if( SceneMgr.getScene() == SceneManager.SCENE.STORY_BACK_NUMBER_BEFORE_BATTLE
			|| SceneMgr.getScene() == SceneManager.SCENE.STORY_BACK_NUMBER_AFTER_BATTLE )
		{
			IsBackNumber = true;
		}
		else
		{
			IsBackNumber = false;
		}
		
		// With no story for this scene or player, the story is skipped. A back-number replay goes
		// to BACK_NUMBER, a story before the battle to MAIN_GAME, and one after it to the scene
		// that nextScene would choose.
		if( TargetStory == null || State == STATE.DONE )
		{
			State	= STATE.DONE;
			
			if( SceneMgr.getScene() == SceneManager.SCENE.STORY_BACK_NUMBER_BEFORE_BATTLE
				|| SceneMgr.getScene() == SceneManager.SCENE.STORY_BACK_NUMBER_AFTER_BATTLE )
			{
				SceneMgr.changeSceneForce( SceneManager.SCENE.BACK_NUMBER, false, true);
			}
			else if( IsBeforeBattle )
			{
				SceneMgr.changeSceneForce( SceneManager.SCENE.MAIN_GAME, false, true);
			}
			else
			{
				SceneMgr.changeSceneForce( SceneMgr.getStageId() == 5 && SceneMgr.getSubStageId() == 4 ? SceneManager.SCENE.CREDIT : SceneManager.SCENE.GAME_RESULT, false, true);
			}
		}
	}
	
	void stateMessage()
	{
		// Past the last page the labels are hidden and the skip button is removed; with an empty
		// Data array this happens on the first frame.
		if( CurrentPage >= TargetStory.Data.Length )
		{
			NameLabel.enabled			= false;
			MessageLabel.enabled		= false;
			DoneLabel.enabled			= true;
			SkipLabel.gameObject.SetActive(false);
			State						= STATE.DONE;
			
			return;
		}
		
		StoryData Data	= TargetStory.Data[CurrentPage];
		
		// For example, TextSpeed 10 and DisplayTime 0.35 s give 3 characters; once this reaches
		// the message length, the whole message is shown and IsDisplayDone is set.
		int displayStrNum	= (int)(TextSpeed * DisplayTime);
		string displayStr;
		if( displayStrNum >= Data.Message.Length )
		{
			IsDisplayDone	= true;
			displayStr	= Data.Message;
		}
		else if( IsDisplayDone )
		{
			displayStr	= Data.Message;
		}
		else
		{
			displayStr	= Data.Message.Substring( 0, displayStrNum );
		}

		NameLabel.text						= Data.SpeakerName;
		MessageLabel.text					= displayStr;
		CharacterImageLeft.mainTexture		= Data.CharacterLeft;
		CharacterImageRight.mainTexture		= Data.CharacterRight;
		
		// Added after drawing, so the first frame of each page shows no characters.
		DisplayTime							+= Time.deltaTime;
	}
	
	void stateDone()
	{
	}
	
	/// <summary>
	/// The first call finishes typing the current page; a second call resets the timer and moves to
	/// the next page. In DONE it goes to nextScene.
	/// </summary>
	public void nextPage()
	{
		if( State == STATE.DONE )
		{
			nextScene();
		}
		else if( State != STATE.MAIN_MESSAGE )
		{
			return;
		}
		
		if( IsDisplayDone == false )
		{
			IsDisplayDone	= true;
		}
		else
		{
			DisplayTime		= 0;
			IsDisplayDone	= false;
			++CurrentPage;
		}
	}
	
	public void skip()
	{
		// Leaves at once from any state, even before the last page.
		nextScene();
	}
	
	void nextScene()
	{
		if( IsBackNumber == false )
		{
			if( IsBeforeBattle )
			{
				SceneMgr.changeScene( SceneManager.SCENE.MAIN_GAME, true);
			}
			else
			{
				// Stage 5, sub-stage 4 is followed by the credits instead of the result screen.
				if( SceneMgr.getStageId() == 5 && SceneMgr.getSubStageId() == 4 )
				{
					SceneMgr.changeScene( SceneManager.SCENE.CREDIT, true);
				}
				else
				{
					SceneMgr.changeScene( SceneManager.SCENE.GAME_RESULT, true);
				}
			}
		}
		else
		{
			SceneMgr.changeScene( SceneManager.SCENE.BACK_NUMBER, true);
		}
	}

	public enum STATE
	{
		INIT			= 0,
		MAIN_MESSAGE	= 1,
		DONE			= 2,
	}
}
