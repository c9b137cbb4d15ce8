/*
 * Settings screen that reads sound, vibration and difficulty from the save-data singleton and
 * shows them on three labels. Every change writes the new value, saves immediately and redraws all
 * labels through updateGUI, so the screen never shows an unsaved value.
 */
using UnityEngine;

/// <summary>
/// 設定画面: サウンド、振動、難易度を表示して切り替える。変更はその場でセーブする
/// </summary>
public class SettingManager : MonoBehaviour
{
	private SceneManager	SceneMgr;
	private SaveDataManager Save;
	
	public	string		TextOn;
	public	string		TextOff;
	public	string[]	TextDifficulty;		//	難易度0〜2の表示
	
	public	UILabel	LabelSound;
	public	UILabel	LabelVibration;
	public	UILabel	LabelDifficulty;
	
	void Start ()
	{
		SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
		Save = SaveDataManager.getInstance();
		// Loads before the first updateGUI so the labels start from stored values.
		Save.Load();
		updateGUI();
	}
	
	void Update ()
	{
	
	}
	
	//	表示を更新
	public void updateGUI()
	{
		// Only a stored value of exactly 1 shows TextOn; any other value shows TextOff.
		LabelSound.text			= Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_SOUND) == 1 ? TextOn : TextOff;
		LabelVibration.text		= Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_VIBRATION) == 1 ? TextOn : TextOff;
		// The stored difficulty indexes TextDifficulty directly, so it has to lie within that
		// array's bounds.
		LabelDifficulty.text	= TextDifficulty[Save.getDataAsInt(SaveDataManager.SAVE_KEY.DIFFICULTY)];
	}
	
	public void toggleSound()
	{
		toggle( SaveDataManager.SAVE_KEY.USE_SOUND );
		//	音声の設定をすぐに反映
		SceneMgr.checkSound();
	}
	
	public void toggleVibration()
	{
		toggle( SaveDataManager.SAVE_KEY.USE_VIBRATION );
	}
	
	//	難易度を0→1→2→0の順に切り替え
	public void changeDifficulty()
	{
		// Wraps with modulo 3, so 2 becomes (2+1)%3 = 0.
		Save.setData( SaveDataManager.SAVE_KEY.DIFFICULTY, (Save.getDataAsInt(SaveDataManager.SAVE_KEY.DIFFICULTY) + 1) % 3 );
		Save.Save();
		updateGUI();
	}
	
	//	1と0を切り替えてセーブ
	private void toggle( SaveDataManager.SAVE_KEY key )
	{
		// Any value other than 1 becomes 1, so after one toggle the key always holds 0 or 1.
		Save.setData( key, Save.getDataAsInt(key) == 1 ? 0 : 1 );
		Save.Save();
		updateGUI();
	}
	
	public void back()
	{
		SceneMgr.changeScene( SceneManager.SCENE.TITLE, false );
	}
}
