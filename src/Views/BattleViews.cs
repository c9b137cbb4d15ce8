/*
 * Builds the battle scene in code: hero prefabs for three characters with five weapons each, enemy
 * and item prefabs cached by name, and the GameManager with its cameras, HUD, pause menu and
 * result labels. Hero stats are computed from the hero and weapon indices. Animator controllers
 * are assembled state by state, with each living state's interrupt transitions added before its
 * normal exits.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 戦闘: キャラクターと敵、アイテムのプレハブ、ステージの敵の設定とメインゲームの画面
/// </summary>
public static class BattleViews
{
	/// <summary>
	/// The array length sets how many weapon variants each hero gets, and each index also drives
	/// that variant's stats in hero.
	/// </summary>
	private static readonly string[] WeaponNames = { "Eagle", "Hayabusa", "Rukou", "Tokage", "Bee" };
	/// <summary>
	/// One slot per hero at index player-1, filled lazily by players.
	/// </summary>
	private static readonly GameObject[][] Players = new GameObject[3][];
	/// <summary>
	/// Shared cache for enemy and item prefabs keyed by name; the first call for a name fixes its
	/// stats, and later calls with other arguments get the cached prefab back.
	/// </summary>
	private static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

	/// <summary>
	/// キャラクター（1〜3）の武器5種のプレハブ
	/// </summary>
	public static GameObject[] players(int player)
	{
		// Valid player values are 1 to 3; the array is built once and returned as-is afterwards.
		if (Players[player - 1] != null) return Players[player - 1];
		GameObject[] prefabs = new GameObject[WeaponNames.Length];
		for (int w = 0; w < prefabs.Length; w++)
		{
			// Copies the loop variable because C# for-loops share one variable, so each lambda
			// keeps its own weapon index instead of the final w.
			int weapon = w;
			prefabs[w] = Engine.Prefab(() => hero(player, weapon));
		}
		return Players[player - 1] = prefabs;
	}

	/// <summary>
	/// キャラクター: HPと攻撃力はキャラクターと武器で変わる（Renは標準、Akiは速く脆い、Soraは重い）
	/// </summary>
	private static GameObject hero(int player, int weapon)
	{
		// Tables are indexed by player-1: player 3 with weapon 2 gets HP 150+20 = 170, MP 120,
		// attack 13+3 = 16 and special 48.
		float[] hp = { 120, 90, 150 }, power = { 10, 8, 13 }, run = { 4, 5, 3 };
		WeaponTrail trail;
		GameObject go = character(View.Heroes[player - 1], "Player", 0.5f, 1.2f, out trail);
		PlayerController pc = go.AddComponent<PlayerController>();
		pc.HP = hp[player - 1] + weapon * 10;
		pc.MP = 100 + weapon * 10;
		pc.AtackPower = power[player - 1] + weapon * 1.5f;
		pc.AtackPowerSpecial = pc.AtackPower * 3;
		// Weapon 0 costs nothing and each later weapon adds 1000.
		pc.Cost = weapon * 1000;
		pc.CouldDefence = new[] { true, false };
		// Read after character has added the Weapon child, so this finds that one Weapon.
		pc.Weapons = go.GetComponentsInChildren<Weapon>();
		pc.Trails = new[] { trail };
		pc.UseWeapon = new[] { 0, 0 };
		pc.SubWeapon = 0;
		pc.SoundAtack = View.clip("Swing");
		pc.SoundDamage = View.clip("Hit");
		// After this the child carries the weapon's name instead of "Weapon", so looking it up by
		// "Weapon" no longer finds it.
		go.transform.Find("Weapon").name = WeaponNames[weapon];
		// Heroes get their run speed from the table, a ten-step type-1 combo of 0.5 s steps, and a
		// single 1.2 s type-2 special.
		go.AddComponent<Animator>().runtimeAnimatorController = controller(run[player - 1], new Atack(1, 10, 0.5f, "atackStart", "atackEnd"), new Atack(2, 1, 1.2f, "atackStartSp", "atackEndSp"));
		return go;
	}

	/// <summary>
	/// 体（Rigidbody、コライダー、AudioSource、AnimationController）と武器の子（トリガーのコライダー、トレイル）
	/// </summary>
	private static GameObject character(string name, string tag, float reach, float size, out WeaponTrail trail)
	{
		GameObject go = View.obj(name, null, tag);
		// The layer is looked up by the tag's name, so a layer with that name has to exist.
		go.layer = LayerMask.NameToLayer(tag);
		go.AddComponent<Rigidbody>();
		SphereCollider body = go.AddComponent<SphereCollider>();
		body.center = new Vector3(0, 1, 0);
		// Scaling the root also scales the body collider's offset and the weapon child's position
		// and trigger.
		go.transform.localScale = Vector3.one * size;
		go.AddComponent<AudioSource>();
		go.AddComponent<AnimationController>();
		GameObject weapon = View.obj("Weapon", go.transform);
		weapon.layer = LayerMask.NameToLayer("Weapon");
		weapon.transform.localPosition = new Vector3(0, 1, 1);
		weapon.AddComponent<Weapon>();
		// The blade trigger starts disabled so it detects nothing until enabled; radius is
		// reach+0.5, giving 1.0 for heroes, 0.7 for enemies and 1.1 for bosses.
		SphereCollider blade = weapon.AddComponent<SphereCollider>();
		blade.isTrigger = true;
		blade.enabled = false;
		blade.radius = reach + 0.5f;
		// Handed back through the out parameter so callers can place it in their Trails array.
		trail = weapon.AddComponent<WeaponTrail>();
		return go;
	}

	/// <summary>
	/// 敵: 攻撃する半径（5を超えると離れて撃つ）、近くと遠くの攻撃の種類、ボスかどうか
	/// </summary>
	private static GameObject enemy(string name, float hp, float power, float zone, int[] near, int[] far, bool isBoss = false)
	{
		GameObject found;
		if (Prefabs.TryGetValue(name, out found)) return found;
		return Prefabs[name] = Engine.Prefab(() => {
			WeaponTrail trail;
			GameObject go = character(name, "Enemy", isBoss ? 0.6f : 0.2f, isBoss ? 1.5f : 1.0f, out trail);
			NavMeshAgent agent = go.AddComponent<NavMeshAgent>();
			agent.speed = 3.0f;
			// Ranged enemies with a zone over 5 stop 5 units away and others at 1.5: Gunner's zone
			// 7 gives 5, Walker's 3 gives 1.5.
			agent.stoppingDistance = zone > 5.0f ? 5.0f : 1.5f;
			NPCController npc = go.AddComponent<NPCController>();
			npc.IsBoss = isBoss;
			npc.HP = hp;
			npc.AtackPower = power;
			npc.AtackZoneSize = zone;
			npc.nearAttackType = near;
			npc.farAttackType = far;
			npc.Weapons = go.GetComponentsInChildren<Weapon>();
			npc.Trails = new[] { trail };
			// These arrays have four entries, the same as the number of attack types passed to
			// controller below.
			npc.UseWeapon = new[] { 0, 0, 0, 0 };
			npc.CouldDefence = new[] { true, true, false, false };
			npc.BattleEffectsWithAtackStart = new GameObject[0];
			npc.BattleEffects = new GameObject[4];
			npc.AttackHitEffects = new GameObject[4];
			npc.SoundAtack = View.clip("EnemySwing");
			npc.SoundDamage = View.clip("EnemyHit");
			npc.SoundDamage2 = View.clip("Shot");
			// ボスは置かれた所（プレイヤーの向こう）に現れる
			if (isBoss) go.transform.position = new Vector3(0, 0, 12);
			// The chained assignment sets both drop rates to 0.5 for bosses; for other enemies
			// this code leaves them unset.
			if (isBoss) npc.FoodDropRate = npc.SakeDropRate = 0.5f;
			// Enemies pass run speed 0 and four attack types: type 1 has four 0.8 s steps, and
			// type 3 sends gunShot with no end event.
			go.AddComponent<Animator>().runtimeAnimatorController = controller(0, new Atack(1, 4, 0.8f, "atackStart", "atackEnd"), new Atack(2, 1, 1.0f, "atackStart", "atackEnd"), new Atack(3, 1, 1.0f, "gunShot", null), new Atack(4, 1, 1.2f, "atackStart", "atackEnd"));
			return go;
		});
	}

	/// <summary>
	/// ステージの敵: 数、歩く敵の種類、サブステージ3の中ボス、サブステージ4とステージ6のボス
	/// </summary>
	public static void enemies(StageManager stage, int stageId, int subStageId)
	{
		// Both come from the name cache, so their stats are whatever the first call fixed.
		GameObject walker = enemy("Walker", 40, 4, 3, new[] { 1, 2 }, new int[0]);
		GameObject gunner = enemy("Gunner", 40, 16, 7, new[] { 1 }, new[] { 3 });
		// Stage 0 always has 8 enemies; otherwise the count is 4 + stage + substage, so stage 2
		// substage 3 gives 9.
		stage.EnemyCount = stageId == 0 ? 8 : 4 + stageId + subStageId;
		// Only stage 1 leaves Gunners out.
		stage.EnemyPrefab = stageId == 1 ? new[] { walker } : new[] { walker, gunner };
		// On other substages MiddleBoss is not assigned here and keeps whatever the StageManager
		// already held.
		if (subStageId == 3) stage.MiddleBoss = enemy("MiddleBoss", 150, 10, 3, new[] { 1, 2 }, new int[0]);
		// Stage 6 always gets LastBoss with 500 HP, even on substage 4; other stages get Boss with
		// 300 HP on substage 4, and the two names are cached separately.
		if (subStageId == 4 || stageId == 6) stage.Boss = enemy(stageId == 6 ? "LastBoss" : "Boss", stageId == 6 ? 500 : 300, 12, 4, new[] { 1, 2 }, new[] { 4 }, true);
	}

	/// <summary>
	/// アイテム（拾うとItemTypeの効果）
	/// </summary>
	private static GameObject item(string name, Item.ITEM_TYPE type, float point)
	{
		GameObject found;
		if (Prefabs.TryGetValue(name, out found)) return found;
		return Prefabs[name] = Engine.Prefab(() => {
			GameObject go = View.obj(name, null, "Item");
			go.layer = LayerMask.NameToLayer("Item");
			go.AddComponent<Rigidbody>();
			SphereCollider c = go.AddComponent<SphereCollider>();
			c.center = new Vector3(0, 0.5f, 0);
			Item it = go.AddComponent<Item>();
			it.ItemType = type;
			it.EffectPoint = point;
			// The clip name is "Pick" plus the item name, e.g. "PickCoinGold".
			it.SoundItem = View.clip("Pick" + name);
			return go;
		});
	}

	/// <summary>
	/// メインゲーム: GameManager、追いかけるカメラ、GUIカメラの下のHUDとボタン、一時停止、勝ち負けの表示、辞世の句
	/// </summary>
	public static void mainGame()
	{
		// Every HUD button and the blind fade send their messages to this MainGame object, which
		// holds the GameManager.
		GameManager mgr = View.obj("MainGame", null, "GameController").AddComponent<GameManager>();
		GameObject target = mgr.gameObject;
		Transform root = mgr.transform;
		mgr.Player1 = players(1);
		mgr.Player2 = players(2);
		mgr.Player3 = players(3);
		// Coins are worth 50, 10 and 1 through EffectPoint; Food and Sake pass 0 and differ only
		// by their HP and MP types.
		mgr.ItemCoinGold = item("CoinGold", Item.ITEM_TYPE.COIN, 50);
		mgr.ItemCoinSilver = item("CoinSilver", Item.ITEM_TYPE.COIN, 10);
		mgr.ItemCoinBronze = item("CoinBronze", Item.ITEM_TYPE.COIN, 1);
		mgr.ItemFood = item("Food", Item.ITEM_TYPE.HP, 0);
		mgr.ItemSake = item("Sake", Item.ITEM_TYPE.MP, 0);
		mgr.SoundUseItem = View.clip("UseItem");
		mgr.StageName = "MainGame";
		mgr.HPBarChangeSpeed = 90.0f;
		// カメラは高い所から降りてきてプレイヤーの後ろに回る
		GameObject cam = View.obj("MainCamera", null, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		GameCameraController follow = cam.AddComponent<GameCameraController>();
		follow.LookPosition = new Vector3(2, 3, 6);
		follow.MoveSpeed = 5.0f;
		follow.LookHeight = 2.0f;
		follow.LookDistance = 6.0f;
		mgr.CameraArrivalPosition = new Vector3(0, 12, -24);
		mgr.CameraDeathTimeHeight = 10.0f;

		// GUIカメラ（1単位が画面の1点、世界から離れた所）とHUD。トゥイーンは開始と結果で再生
		mgr.CameraMainGUI = View.guiCamera(root, "GUICamera", new Vector3(0, 1000, 0));
		GameObject gui = mgr.CameraMainGUI.gameObject;
		View.fade(gui, 0.5f, 0.0f, 1.0f);
		Transform g = gui.transform;
		// Positions are GUI points around the camera centre: top corners at ±330,270 and button
		// panels at ±330,-200.
		mgr.PanelTopLeft = at(View.obj("PanelTopLeft", g).AddComponent<UIPanel>(), -330, 270);
		mgr.PanelTopRight = at(View.obj("PanelTopRight", g).AddComponent<UIPanel>(), 330, 270);
		mgr.PanelButtonLeft = at(View.obj("PanelButtonLeft", g).AddComponent<UIPanel>(), -330, -200);
		mgr.PanelButtonRight = at(View.obj("PanelButtonRight", g).AddComponent<UIPanel>(), 330, -200);
		// Shares PanelButtonRight's position but starts hidden, holding its own Meshi and Sake
		// labels.
		mgr.PanelButtonRightAlt = at(View.obj("PanelButtonRightAlt", g).AddComponent<UIPanel>(), 330, -200);
		mgr.LabelMeshiAlt = View.label(mgr.PanelButtonRightAlt.transform, "LabelMeshiAlt");
		mgr.LabelSakeAlt = View.label(mgr.PanelButtonRightAlt.transform, "LabelSakeAlt");
		mgr.PanelButtonRightAlt.gameObject.SetActive(false);
		// Each bar is 200 wide with its value label 100 points to the right of the bar's position.
		mgr.TextureHP = at(View.texture(g, "TextureHP"), -380, 290);
		mgr.TextureHP.width = 200;
		mgr.LabelHP = at(View.label(g, "LabelHP"), -280, 290);
		mgr.TextureMP = at(View.texture(g, "TextureMP"), -380, 260);
		mgr.TextureMP.width = 200;
		mgr.LabelMP = at(View.label(g, "LabelMP"), -280, 260);
		mgr.LabelCoin = at(View.label(g, "LabelCoin"), 300, 290);
		mgr.PanelEnemyCount = at(View.obj("PanelEnemyCount", g).AddComponent<UIPanel>(), 300, 250);
		mgr.LabelCount = View.label(mgr.PanelEnemyCount.transform, "LabelCount");
		mgr.TextureJoyStick = at(View.texture(g, "TextureJoyStick"), -330, -170);
		mgr.TextureJoyStickPointer = at(View.texture(g, "TextureJoyStickPointer"), -330, -170);
		mgr.TextureEnemyPointer = at(View.texture(g, "TextureEnemyPointer"), 0, 250);
		// Chain, critical and boss displays are built and then deactivated, so they start hidden.
		mgr.ChainObj = at(View.obj("ChainObj", g).transform, 0, 150).gameObject;
		mgr.LabelChainCount = View.label(mgr.ChainObj.transform, "LabelChainCount");
		mgr.LabelChainMessage = View.label(mgr.ChainObj.transform, "LabelChainMessage");
		mgr.ChainObj.SetActive(false);
		mgr.CriticalObj = View.label(g, "Critical", "Critical!").gameObject;
		mgr.CriticalObj.SetActive(false);
		mgr.BossParam = at(View.obj("BossParam", g).transform, 0, 290).gameObject;
		mgr.TextureBossHP = View.texture(mgr.BossParam.transform, "TextureBossHP");
		mgr.TextureBossHP.width = 300;
		mgr.TextureBossHPSub = View.texture(mgr.BossParam.transform, "TextureBossHPSub");
		mgr.TextureBossHPSub.width = 300;
		mgr.BossParam.SetActive(false);
		// ボタン（攻撃と防御は押して離す）
		hud(g, "Attack", 400, -220, target, "atackButtonStart", "atackButtonEnd");
		hud(g, "Guard", 290, -250, target, "defenceStart", "defenceEnd");
		hud(g, "Special", 400, -110, target, "specialAtack");
		mgr.LabelMeshi = View.label(hud(g, "Meshi", 290, -140, target, "useMeshi").transform, "LabelMeshi");
		mgr.LabelSake = View.label(hud(g, "Sake", 200, -200, target, "useSake").transform, "LabelSake");
		hud(g, "Camera", 380, 200, target, "changeLookPosition");
		hud(g, "CameraReverse", 300, 200, target, "changeLookPositionReverse");
		mgr.TexturePause = at(View.texture(g, "Pause"), 440, 290);
		// The pause texture gets its tap handler through the GameObject overload, with no extra
		// child made.
		hud(mgr.TexturePause.gameObject, target, "setPause");

		// 一時停止
		mgr.GUIPause = View.obj("GUIPause", root).AddComponent<UIRoot>();
		View.label(mgr.GUIPause.transform, "LabelPause", "Paused");
		View.button(mgr.GUIPause.transform, "Resume", target, "setUnpause");
		View.button(mgr.GUIPause.transform, "GiveUp", target, "setGiveUp");
		// 結果の表示と辞世の句
		mgr.LabelWinMessage = hidden(View.label(root, "LabelWinMessage", "Victory!"));
		mgr.LabelLoseMessage = hidden(View.label(root, "LabelLoseMessage", "Defeated..."));
		mgr.LabelExMessage = hidden(View.label(root, "LabelExMessage", "Well fought!"));
		mgr.Jisei = View.obj("Jisei", root);
		mgr.LabelJiseiMessage1 = View.label(mgr.Jisei.transform, "LabelJisei1");
		mgr.LabelJiseiMessage2 = View.label(mgr.Jisei.transform, "LabelJisei2");
		mgr.LabelJiseiMessage3 = View.label(mgr.Jisei.transform, "LabelJisei3");
		mgr.Jisei.SetActive(false);
		// Read three lines at a time: entry i uses indices 3i to 3i+2, so the length must be a
		// multiple of 3; these 9 lines make 3 entries.
		string[] jisei = {
			"The last leaf falls", "the wind does not wait", "nor do I",
			"Snow on my blade", "melts before the spring", "so goes the road",
			"A moon in the river", "I reach and it breaks", "and still it shines",
		};
		mgr.TargetJisei = View.asset<JiseiAsset, JiseiData>(jisei.Length / 3, (d, i) => {
			d.Message1 = jisei[i * 3];
			d.Message2 = jisei[i * 3 + 1];
			d.Message3 = jisei[i * 3 + 2];
		});
		// 始まりの暗幕（フェードが終わるとremoveBlind）
		mgr.ObjBlind = View.texture(root, "Blind").gameObject;
		View.fade(mgr.ObjBlind, 1.0f, 1.0f, 0.0f, target, "removeBlind", true);
		// 闘技場のブロックはマップファイルから
		MapViews.addTo(null);
	}

	/// <summary>
	/// HUDの位置（GUIカメラの前）
	/// </summary>
	private static T at<T>(T c, float x, float y) where T : Component
	{
		// All HUD elements share z = 10, while x and y are given in GUI points.
		c.transform.localPosition = new Vector3(x, y, 10);
		return c;
	}

	private static UILabel hidden(UILabel label)
	{
		// Returns the label so it can be hidden and assigned in one expression.
		label.gameObject.SetActive(false);
		return label;
	}

	/// <summary>
	/// HUDのボタン: クリック、またはreleaseがあれば押した時と離した時
	/// </summary>
	private static GameObject hud(Transform parent, string name, float x, float y, GameObject target, string function, string release = null)
	{
		// Creates the child at (x, y), then wires it through the GameObject overload.
		GameObject go = at(View.obj(name, parent).transform, x, y).gameObject;
		hud(go, target, function, release);
		return go;
	}

	private static void hud(GameObject go, GameObject target, string function, string release = null)
	{
		// With no release, function fires on click; with release, function fires on press and
		// release on release.
		View.tappable(go, target, function, release == null ? UIButtonMessage.Trigger.OnClick : UIButtonMessage.Trigger.OnPress);
		if (release != null) View.tappable(go, target, release, UIButtonMessage.Trigger.OnRelease);
		// Needs a SphereCollider already on the object; its 40-point radius sets the touch area.
		go.GetComponent<SphereCollider>().radius = 40.0f;
	}

	/// <summary>
	/// アニメーターのコントローラー: 登場（Arriveで待機へ）、待機、走り（ルートモーションの速さ）、攻撃の種類ごとの段
	/// （1番はAtackChainでつながる）、防御、被ダメージ、死亡、ゲームオーバー。生きている間の割り込みを先に見る
	/// </summary>
	private static RuntimeAnimatorController controller(float runSpeed, params Atack[] atacks)
	{
		RuntimeAnimatorController c = new RuntimeAnimatorController();
		state(c, "Arrival", 0.5f);
		state(c, "Idle", 1.0f).loop = true;
		// runSpeed becomes the state's speed; enemies pass 0.
		state(c, "Run", 1.0f, runSpeed).loop = true;
		state(c, "Defence", 1.0f).loop = true;
		state(c, "Damage", 0.5f);
		state(c, "Death", 1.0f);
		state(c, "GameOver", 1.0f).loop = true;
		foreach (Atack a in atacks)
		{
			for (int k = 1; k <= a.Steps; k++)
			{
				// One state per step, named "Atack<type>-<step>", e.g. "Atack1-3".
				AnimatorState s = state(c, "Atack" + a.Type + "-" + k, a.Length);
				// The start event fires at 25% of the step with parameter 0 and the end at 70%
				// with -1: a 0.5 s step gives 0.125 s and 0.35 s.
				s.events.Add(new AnimationEvent { time = a.Length * 0.25f, functionName = a.Start, parameter = 0 });
				if (a.End != null) s.events.Add(new AnimationEvent { time = a.Length * 0.7f, functionName = a.End, parameter = -1 });
			}
		}
		// ToArray snapshots the states before looping; these exits are added before any normal
		// exit, so each state's list begins with Death, Damage, then Defence.
		foreach (AnimatorState s in c.states.ToArray())
		{
			// Arrival, Death and GameOver get no Death, Damage or Defence exits.
			if (s.name == "Arrival" || s.name == "Death" || s.name == "GameOver") continue;
			// Death is entered when the Arrive parameter turns false.
			transition(c, s.name, "Death", false, when("Arrive", AnimatorConditionMode.IfNot));
			transition(c, s.name, "Damage", false, when("Damage", AnimatorConditionMode.If));
			// Defence is entered only while Defence is set and IsInDamage is not.
			transition(c, s.name, "Defence", false, when("Defence", AnimatorConditionMode.If), when("IsInDamage", AnimatorConditionMode.IfNot));
		}
		transition(c, "Arrival", "Idle", false, when("Arrive", AnimatorConditionMode.If));
		transition(c, "Idle", "Run", false, when("Run", AnimatorConditionMode.If));
		transition(c, "Run", "Idle", false, when("Run", AnimatorConditionMode.IfNot));
		transition(c, "Defence", "Idle", false, when("Defence", AnimatorConditionMode.IfNot));
		// atEnd with no conditions: Damage and Death leave only when their clip finishes.
		transition(c, "Damage", "Idle", true);
		transition(c, "Death", "GameOver", true);
		foreach (Atack a in atacks)
		{
			// Step 1 of each attack is reached from Idle or Run when Atack is set and AtackType
			// equals the type number.
			foreach (string from in new[] { "Idle", "Run" }) transition(c, from, "Atack" + a.Type + "-1", false, when("Atack", AnimatorConditionMode.If), when("AtackType", AnimatorConditionMode.Equals, a.Type));
			for (int k = 1; k <= a.Steps; k++)
			{
				string name = "Atack" + a.Type + "-" + k;
				// The chain parameter is "AtackChain0" plus the step, e.g. "AtackChain01" from
				// step 1 to 2 and "AtackChain09" from step 9 to 10.
				if (k < a.Steps) transition(c, name, "Atack" + a.Type + "-" + (k + 1), true, when("AtackChain0" + k, AnimatorConditionMode.If));
				// Every step, the last included, also gets an end-of-clip exit to Idle, added
				// after its chain exit.
				transition(c, name, "Idle", true);
			}
		}
		return c;
	}

	private static AnimatorState state(RuntimeAnimatorController c, string name, float length, float speed = 0)
	{
		AnimatorState s = new AnimatorState { name = name, length = length, speed = speed };
		c.states.Add(s);
		return s;
	}

	private static void transition(RuntimeAnimatorController c, string from, string to, bool atEnd, params AnimatorCondition[] conditions)
	{
		// Drops self-transitions, such as Defence to Defence from the interrupt loop.
		if (from == to) return;
		AnimatorTransition t = new AnimatorTransition { from = from, to = to, atEnd = atEnd };
		t.conditions.AddRange(conditions);
		c.transitions.Add(t);
	}

	private static AnimatorCondition when(string parameter, AnimatorConditionMode mode, float threshold = 0)
	{
		// threshold defaults to 0; only the AtackType condition passes a value here.
		return new AnimatorCondition { parameter = parameter, mode = mode, threshold = threshold };
	}

	/// <summary>
	/// 攻撃の種類: 段の数、1段の長さ、開始と終了のイベント名
	/// </summary>
	private class Atack
	{
		/// <summary>
		/// Type is both part of each state name and the value compared against AtackType.
		/// </summary>
		public int Type;
		public int Steps;
		public float Length;
		public string Start;
		public string End;

		public Atack(int type, int steps, float length, string start, string end)
		{
			Type = type;
			Steps = steps;
			Length = length;
			Start = start;
			End = end;
		}
	}
}
