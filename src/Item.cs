/*
 * Drives a dropped pickup. Start reads save data, turns on the magnet for coins when the current
 * player owns that player's magnet, and finds the player and game manager outside the shop. Update
 * runs only in the main game: on its first frame it scatters the item, then pulls it toward the
 * player, collects it within 0.5 units, and holds it at or above y = 0. getItem applies the effect
 * by type, plays a sound if sound is enabled, and destroys the item.
 */
using UnityEngine;

public class Item : MonoBehaviour 
{
	private SaveDataManager Save;
	public ITEM_TYPE ItemType;
	public float EffectPoint;
	public AudioClip SoundItem;
	public bool UseMagnet;	//磁石を使う

	//アイテム獲得費用
	public int		Cost = 1000;

	//プレイヤーに近づくスピード
	public float	MagnetSpeed = 10.0f;
	
	//シーンマネージャ
	private SceneManager	SceneMgr;
	
	//プレイヤー
	private GameObject		Player;
	
	private GameManager		GameMgr;
	
	//ドロップ済みフラグ
	private bool			DropDone;
	
	//アイテムタイプ
	public enum ITEM_TYPE
	{
		COIN = 0,	//コイン
		TIME,		//時間延長
		HP,			//回復(食事)
		MP,			//パワー(飲み物)
	};
	
	void Start () 
	{
		Save = SaveDataManager.getInstance();
		Save.Load();
		//シーンマネージャ取得
		this.SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
	
		// Only coins can have the magnet switched on here; other types keep the UseMagnet value
		// they already have.
		switch(ItemType)
		{
		case ITEM_TYPE.COIN:
			switch(SceneMgr.getPlayer())
			{
			case SceneManager.PLAYER.PLAYER1:
				if(Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_MAGNET_1) == 1)
				{
	            	UseMagnet = true;
				}
				break;
			case SceneManager.PLAYER.PLAYER2:
				if(Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_MAGNET_2) == 1)
				{
	            	UseMagnet = true;
				}
				break;
			case SceneManager.PLAYER.PLAYER3:
				if(Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_MAGNET_3) == 1)
				{
	            	UseMagnet = true;
				}
				break;
			}
			break;
		}
		
		//ショップではプレイヤーを探さない
		if(this.SceneMgr.getCurrentScene() == SceneManager.SCENE.SHOP)
		{
			// Returning early leaves Player and GameMgr null in the shop. Update does not touch
			// them there because it stops outside the main game.
			return;
		}
		
		//プレイヤー取得
		this.Player = GameObject.FindGameObjectWithTag("Player");
		
		//ゲームマネージャ
		this.GameMgr = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
		
		this.DropDone = false;
		
	}
	
	void Update () 
	{
		//メインゲーム以外ならやらない
		if(this.SceneMgr.getCurrentScene() != SceneManager.SCENE.MAIN_GAME)
		{
			return;
		}
		
		// The scatter runs on the first Update rather than in Start, so it happens once, and only
		// in the main game.
		if(!this.DropDone)
		{
			//散らばるようにランダムに移動
			transform.localPosition += new Vector3(	Random.Range(-1.0f,1.0f),
													Random.Range( 1.0f,2.0f),
													Random.Range(-1.0f,1.0f)) * 2.0f;
			rigidbody.velocity = Vector3.zero;
			rigidbody.AddForce(Vector3.up * 200.0f * Random.Range(0.8f,1.2f));
			
			this.DropDone = true;
		}
	
		//磁石使用
		if(this.UseMagnet)
		{
			Vector3 direction = this.Player.transform.position - transform.position;
			// The step is a fixed share of the remaining gap, so the item slows as it closes in.
			// With speed 10 and deltaTime 0.02 it covers 20% of the gap each frame.
			transform.position += direction * this.MagnetSpeed * Time.deltaTime;
		}
		
		//間隔が近づいたら
		if(Vector3.Distance( this.gameObject.transform.position, this.Player.transform.position ) < 0.5f)
		{
			this.getItem();
		}

		if(this.transform.position.y < 0.0f)
		{
			// Subtracting y from itself sets it to zero. For example, a position with y = -0.3
			// moves up by 0.3.
			this.transform.position -= Vector3.up * this.transform.position.y;
		}
	}
	
	//アイテムゲット
	public void getItem()
	{
		PlayerController player = this.Player.GetComponent<PlayerController>();
		//プレイヤーのHPがなければ、取らず削除
		if(player.HP <= 0.0f)
		{
			// A player with zero or negative HP gets no effect, but the item is still removed.
			Destroy(this.gameObject);
			return;
		}
		
		switch(ItemType)
		{
		case ITEM_TYPE.COIN:
			// The cast drops the fraction, so an EffectPoint of 2.7 adds 2 coins.
			GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>().addCoin((int)this.EffectPoint);
			break;
		case ITEM_TYPE.TIME:
			GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>().addGameTime(this.EffectPoint);
			break;
		case ITEM_TYPE.HP:
			this.GameMgr.incrementMeshi();
			break;
		case ITEM_TYPE.MP:
			this.GameMgr.incrementSake();
			break;			
		}

		//アイテムゲット音
		if(this.SoundItem != null && Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_SOUND) == 1)
		{
			// The clip plays at the main camera's position, not at the item's.
			AudioSource.PlayClipAtPoint(this.SoundItem, Camera.main.transform.position);
		}
		
		Destroy(this.gameObject);
	}

}
