/*
 * Runs one stage. Start picks story mode or main-game mode from the scene manager and sets up the
 * light and the fog. Each frame, Update runs a small state machine. Each INIT state loads a scene
 * additively, switches the BGM and moves on to its running state. In the main game, walking
 * enemies spawn in timed batches at tagged arrival points, with a boss and a middle boss. The HP
 * of the spawned NPCs is summed into HPAmount.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {

	private SceneManager SceneMgr;
	private GameManager GameMgr;

	//このステージ(プレイヤー1の場合)で始まる前のストーリー
	public StoryAsset StoryBeforeBattlePlayer01;
	//このステージ(プレイヤー1の場合)で勝った後のストーリー
	public StoryAsset StoryAfterBattlePlayer01;
	//始まる前のストーリーのBGM(プレイヤー1の場合)
	public AudioClip BGMBeforeBattlePlayer01;
	//勝った後のストーリーのBGM(プレイヤー1の場合)
	public AudioClip BGMAfterBattlePlayer01;

	//このステージ(プレイヤー2の場合)で始まる前のストーリー
	public StoryAsset StoryBeforeBattlePlayer02;
	//このステージ(プレイヤー2の場合)で勝った後のストーリー
	public StoryAsset StoryAfterBattlePlayer02;
	//始まる前のストーリーのBGM(プレイヤー2の場合)
	public AudioClip BGMBeforeBattlePlayer02;
	//勝った後のストーリーのBGM(プレイヤー2の場合)
	public AudioClip BGMAfterBattlePlayer02;

	//このステージ(プレイヤー3の場合)で始まる前のストーリー
	public StoryAsset StoryBeforeBattlePlayer03;
	//このステージ(プレイヤー3の場合)で勝った後のストーリー
	public StoryAsset StoryAfterBattlePlayer03;
	//始まる前のストーリーのBGM(プレイヤー3の場合)
	public AudioClip BGMBeforeBattlePlayer03;
	//勝った後のストーリーのBGM(プレイヤー3の場合)
	public AudioClip BGMAfterBattlePlayer03;

	//戦闘中のBGM
	public AudioClip BGMBattle;

	//九州を倒す必要がある数合計
	public int EnemyCount;
	//歩く九州の出現する確率
	public float EnemyArrivalRate = 5;
	//歩く九州がステージに出た数
	private int CreateEnemyCount = 0;
	//前回九州が出現した時間
	private float LastEnemyArrivalTime;

	//ボスの九州
	public GameObject Boss;
	/// <summary>
	/// Sums the boss's HP when a Boss is set. Otherwise it sums the HP of every middle boss and
	/// walking enemy spawned.
	/// </summary>
	private float HPAmount = 0.0f;
	//中ボスの九州
	public GameObject MiddleBoss;
	//歩く九州のプレハブ群
	public GameObject[] EnemyPrefab;
	/// <summary>
	/// Filled in Start from objects tagged ArrivalPoint. Each spawn picks one at random and adds an
	/// offset of up to 2 units on X and Z.
	/// </summary>
	private GameObject[] ArrivalPoints;

	/// <summary>
	/// Spawn clock. It starts at zero in Start and is compared with LastEnemyArrivalTime.
	/// </summary>
	private float CurrentTime = 0.0f;
	private STATE State;
	//プレイヤー
	private PLAYER Player;

	public GameObject LightObj;

	//フォグ
	public bool UseFog = true;
	public Color FogColor = new Color(0.56078434f, 0.87450981f, 0.89411765f);

	private bool InitDone;

	//自分が親ステージクリアー後のエクストラステージの場合、
	//そのステージの敵はプレイヤー自身
	public bool IsPlayerOriginalEnemy;
	//ステージが要請に追加されたステージかどうか
	public bool IsExStage;

	void Start () {

		SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();

		// If the current scene matches no case, State keeps its default, the first enum value,
		// INIT_STORY.
		switch( SceneMgr.getCurrentScene() ){
			case SceneManager.SCENE.STORY_BEFORE_BATTLE:
			case SceneManager.SCENE.STORY_AFTER_BATTLE:
				State = STATE.INIT_STORY;
				break;
			case SceneManager.SCENE.MAIN_GAME:
				State = STATE.INIT_MAIN_GAME;
				break;
		}

		CreateEnemyCount = 0;
		CurrentTime = 0.0f;
		HPAmount = 0.0f;
	
		ArrivalPoints = GameObject.FindGameObjectsWithTag("ArrivalPoint");

		Instantiate(LightObj);

		if( UseFog ){
			//フォグのスタート
		RenderSettings.fog = true;
		RenderSettings.fogColor = FogColor;
		}else{
			RenderSettings.fog = false;
		}
	}
	
	void Update () {
	  
		switch( State ){
			case STATE.INIT_STORY:
				initStory();
				break;
			case STATE.STORY:
				story();
				break;
			case STATE.INIT_MAIN_GAME:
				initMainGame();
				break;
			case STATE.MAIN_GAME:
				mainGame();
				break;
		}

		// Time is added after the state handler, so a spawn records the time as it stood before
		// this frame's delta.
		CurrentTime += Time.deltaTime;
	}

	private void initStory(){

		audio.volume = 0.3f;

		// STORY does nothing on its own, so the stage stays there until changeState is called.
		Application.LoadLevelAdditiveAsync("Story");
		State = STATE.STORY;

		switch( SceneMgr.getPlayer() ){
			case SceneManager.PLAYER.PLAYER1:
				if(  SceneMgr.getScene() == SceneManager.SCENE.STORY_BEFORE_BATTLE
				  || SceneMgr.getScene() == SceneManager.SCENE.STORY_BACK_NUMBER_BEFORE_BATTLE ){
					// The clip is swapped only when it differs, so the same BGM keeps playing
					// across story scenes without restarting.
					if( audio.clip != BGMBeforeBattlePlayer01 ){
						audio.Stop();
						audio.clip = BGMBeforeBattlePlayer01;
						if( audio != null ){
							audio.Play();
						}
					}
				}
				if(  SceneMgr.getScene() == SceneManager.SCENE.STORY_AFTER_BATTLE
				  || SceneMgr.getScene() == SceneManager.SCENE.STORY_BACK_NUMBER_AFTER_BATTLE ){
					if( audio.clip != BGMAfterBattlePlayer01 ){
						audio.Stop();
						audio.clip = BGMAfterBattlePlayer01;
						if( audio != null ){
							audio.Play();
						}
					}
				}
				break;
			case SceneManager.PLAYER.PLAYER2:
				if(  SceneMgr.getScene() == SceneManager.SCENE.STORY_BEFORE_BATTLE 
				  || SceneMgr.getScene() == SceneManager.SCENE.STORY_BACK_NUMBER_BEFORE_BATTLE ){
					if( audio.clip != BGMBeforeBattlePlayer02 ){
						audio.Stop();
						audio.clip = BGMBeforeBattlePlayer02;
						if( audio != null ){
							audio.Play();
						}
					}
				}
				if(  SceneMgr.getScene() == SceneManager.SCENE.STORY_AFTER_BATTLE 
				  || SceneMgr.getScene() == SceneManager.SCENE.STORY_BACK_NUMBER_AFTER_BATTLE ){
					if( audio.clip != BGMAfterBattlePlayer02 ){
						audio.Stop();
						audio.clip = BGMAfterBattlePlayer02;
						if( audio != null ){
							audio.Play();
						}
					}
				}
				break;
			case SceneManager.PLAYER.PLAYER3:
				if(  SceneMgr.getScene() == SceneManager.SCENE.STORY_BEFORE_BATTLE
				  || SceneMgr.getScene() == SceneManager.SCENE.STORY_BACK_NUMBER_BEFORE_BATTLE ){
					if( audio.clip != BGMBeforeBattlePlayer03 ){
						audio.Stop();
						audio.clip = BGMBeforeBattlePlayer03;
						if( audio != null ){
							audio.Play();
						}
					}
				}
				if(  SceneMgr.getScene() == SceneManager.SCENE.STORY_AFTER_BATTLE 
				  || SceneMgr.getScene() == SceneManager.SCENE.STORY_BACK_NUMBER_AFTER_BATTLE ){
					if( audio.clip != BGMAfterBattlePlayer03 ){
						audio.Stop();
						audio.clip = BGMAfterBattlePlayer03;
						if( audio != null ){
							audio.Play();
						}
					}
				}
				break;
		}
	}

	private void story(){

	}

	private void initMainGame(){
		//ストーリーのオブジェクトが作られていた場合削除する
		GameObject story = GameObject.FindGameObjectWithTag("Story");
		if( story != null ){
			// Removed at once so the story objects are gone before MainGame is loaded.
			DestroyImmediate(story);
		}

		audio.volume = 1.0f;

		if( audio.clip != BGMBattle ){
			audio.Stop();
			audio.clip = BGMBattle;
			audio.Play();
		}

		Application.LoadLevelAdditiveAsync("MainGame");
		State = STATE.MAIN_GAME;
	}

	private void mainGame(){

		// Spawning waits while a level loads or the game is paused. CurrentTime still advances in
		// the meantime, so a batch may spawn right after the pause ends.
		if( Application.isLoadingLevel || GameMgr != null && GameMgr.State == GameManager.STATE.PAUSE ){
			return;
		}

		//メインゲームオブジェクトが作られていなかったら作る
		if( GameMgr == null ){
		    // The first frame after loading finds the GameController and spawns a first batch
		    // without waiting for the timer.
		    GameMgr = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();

			// The boss counts as one of EnemyCount. With EnemyCount 20 and EnemyArrivalRate 5, the
			// cap is 20*5/30 = 3.33, so a batch is 1 to 3, and at most 19 remain. A zero or
			// negative count spawns nothing.
			createEnemy( Mathf.Min( EnemyCount - GameMgr.getDestroyEnemyCount() - (Boss!=null?1:0), (int)Random.Range( 1, Mathf.Max( 1, EnemyCount * EnemyArrivalRate/30 ) ) ) );

			//ボスを出現させる
			if( Boss != null ){ 
				GameObject B = Instantiate(Boss) as GameObject;
				HPAmount += B.GetComponent<NPCController>().HP;
			}
		}else if( LastEnemyArrivalTime + EnemyArrivalRate < CurrentTime ){
			// Enemies already alive are subtracted, so the total created never runs past what is
			// left to defeat.
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			if( !IsExStage ){
				createEnemy(
					Mathf.Min(
						EnemyCount - GameMgr.getDestroyEnemyCount() - enemies.Length - (Boss!=null?1:0)
						, (int)Random.Range(
							1
							, Mathf.Max( 1, EnemyCount * EnemyArrivalRate/30 )
						)
					)
				);
			}else{
				// Extra stages ignore kills and the boss and keep topping up to EnemyCount alive
				// enemies.
				createEnemy(
					Mathf.Min(
						EnemyCount - enemies.Length
						, (int)Random.Range( 1, Mathf.Max( 1, EnemyCount * EnemyArrivalRate/30 ) )
					)
				);
			}
		}
	}

	public void createEnemy( int count ){

		for( int i=0; i < count; i++ ){

			//中ボスを出現させる
			if( MiddleBoss != null && EnemyCount == CreateEnemyCount+1 ){
				GameObject M = Instantiate(MiddleBoss) as GameObject;
				M.transform.position = ArrivalPoints[Random.Range( 0, ArrivalPoints.Length )].transform.position + new Vector3( Random.Range( -2.0f, 2.0f ), 0, Random.Range( -2.0f, 2.0f ) );
				if( Boss == null ){ 
					HPAmount += M.GetComponent<NPCController>().HP;
				}
			}else{
				int idx = 0;

				// For these stages, EnemyPrefab must hold the players' prefabs at indexes 0 to 2,
				// in player order.
				if( IsPlayerOriginalEnemy ){
					switch( SceneMgr.getPlayer() ){
						case SceneManager.PLAYER.PLAYER1:
							idx = 0;
							break;
						case SceneManager.PLAYER.PLAYER2:
							idx = 1;
							break;
						case SceneManager.PLAYER.PLAYER3:
							idx = 2;
							break;
					}
				}else{
					idx = Random.Range( 0, EnemyPrefab.Length );
				}

				//九州を出現させる
				GameObject E = Instantiate(EnemyPrefab[idx]) as GameObject;
				E.transform.position = ArrivalPoints[Random.Range( 0, ArrivalPoints.Length )].transform.position + new Vector3( Random.Range( -2.0f, 2.0f ), 0, Random.Range( -2.0f, 2.0f ) );
				if( Boss == null ){ 
					HPAmount += E.GetComponent<NPCController>().HP;
				}
			}

			CreateEnemyCount++;
		}

		// The time is stamped even when count is zero or less, so the interval restarts either
		// way.
		LastEnemyArrivalTime = CurrentTime;
	}

	/// <summary>
	/// Lets other code move the state machine, for example out of STORY into INIT_MAIN_GAME.
	/// </summary>
	public void changeState( STATE state ){
		State = state;
	}

	public float getHPAmount(){
		return HPAmount;
	}

	public void setPlayer( PLAYER player ){
		Player = player;
	}

	/// <summary>
	/// Each INIT state runs for one frame and then advances to the state that follows it.
	/// </summary>
	public enum STATE{
		INIT_STORY,
		STORY,
		INIT_MAIN_GAME,
		MAIN_GAME,
	}
	public enum PLAYER{
		PLAYER1,
		PLAYER2,
		PLAYER3,
	}
}
