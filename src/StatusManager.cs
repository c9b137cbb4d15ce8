/*
 * Shows the saved play totals on a stats screen. Start calls init, which loads the save data and
 * writes play time, destroy count, coins and best score into their labels, each followed by its
 * unit string. back returns to the MEMORY scene. init runs before the SceneManager lookup, so it
 * must not use SceneMgr.
 */
using UnityEngine;

public class StatusManager : MonoBehaviour
{
	private SceneManager	SceneMgr;
	private SaveDataManager Save;
	
	public	string	UnitH;
    public	string	UnitM;
    public	string	UnitS;
    public	string	UnitDestroy;
    public	string	UnitCoin;
	public	string	UnitScore;
	
	public	UILabel	LabelPlayTime;
	public	UILabel	LabelDestroy;
	public	UILabel	LabelCoin;
	public	UILabel	LabelScore;
	
	void Start ()
	{
		init();
		SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
	}
	
	void Update ()
	{
	
	}
	
	public void init()
	{
		Save = SaveDataManager.getInstance();
		Save.Load();
		
		int playTime	= Save.getDataAsInt(SaveDataManager.SAVE_KEY.PLAY_TIME_AMOUNT);
		// Play time is in seconds. For example, 3725 gives 1 hour, 2 minutes and 5 seconds, shown
		// as "1" UnitH "02" UnitM "05" UnitS. Hours are not zero-padded.
		int nHour		= playTime/60/60;
		int nMin		= (playTime-nHour*60*60)/60;
		int nSec		= playTime%60;
		string playTimeMin	= string.Empty;
		string playTimeSec	= string.Empty;
		if( nMin == 0 )
		{
			playTimeMin = "00";
		}
		else if( nMin < 10 )
		{
			playTimeMin = "0" + nMin.ToString();
		}
		else
		{
			playTimeMin = nMin.ToString();
		}
		if( nSec == 0 )
		{
			playTimeSec = "00";
		}
		else if( nSec < 10 )
		{
			playTimeSec = "0" + nSec.ToString();
		}
		else
		{
			playTimeSec = nSec.ToString();
		}
		LabelPlayTime.text	= nHour.ToString() + UnitH + playTimeMin + UnitM + playTimeSec + UnitS;
		
		int destroy		= Save.getDataAsInt(SaveDataManager.SAVE_KEY.DESTROY_AMOUNT);
		LabelDestroy.text	= destroy.ToString() + UnitDestroy;
		
		int coin		= Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_AMOUNT);
		LabelCoin.text	= coin.ToString() + UnitCoin;
		
		int score		= Save.getDataAsInt(SaveDataManager.SAVE_KEY.BEST_SCORE_AMOUNT);
		LabelScore.text	= score.ToString() + UnitScore;
	}
	
	public void back()
	{
		SceneMgr.changeScene( SceneManager.SCENE.MEMORY, false );
	}
}
