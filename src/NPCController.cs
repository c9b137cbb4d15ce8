/*
 * Runs one combat character as a per-frame state machine keyed on the name of the Animator's
 * current layer-0 state. Start reloads save data, scales stats by difficulty, gathers Enemy-tagged
 * friends and the Player target, and turns off the weapon colliders. Update calls mainGame only
 * while State is MAIN_GAME; mainGame steers the NavMeshAgent and sets animator bools to choose
 * running, defending or attacking, and it handles knockback, death and item drops. The attack
 * methods near the end switch weapon colliders, trails, effects and sounds on and off, and
 * hitAtack and gunShot pass damage to PlayerController.applyDamage or NPCController.applyDamage.
 * pause and unpause save and then restore the rigidbody motion, the animator speed and the agent.
 */
using UnityEngine;

public class NPCController : MonoBehaviour {

  /// <summary>
  /// Update runs the AI only in MAIN_GAME. Any other value leaves the character idle while
  /// CurrentTime keeps advancing.
  /// </summary>
  public enum STATE
  {
    MAIN_GAME,
    PAUSE,
    DEATH
  };

  /************************************************
  * Property
  ***********************************************/
  private SaveDataManager Save;
  /// <summary>
  /// Found in Start by the GameController tag. It supplies the enemy count, the RESULT state check
  /// and the item prefabs.
  /// </summary>
  private GameManager GameMgr;
  //BossかDefaultかっていうあらわし
  public bool IsBoss = false;
  /// <summary>
  /// HP after difficulty scaling, captured at the end of Start and returned by getBaseHP.
  /// </summary>
  private float BaseHP;
  /// <summary>
  /// getFriendsObject sets Target only when this is true. Otherwise Target stays null, and mainGame
  /// skips all the animator-state handling.
  /// </summary>
  public bool IsEnemy = true;
  /// <summary>
  /// applyDamage keeps HP at either 0 or at least 1.
  /// </summary>
  public float HP = 100.0f;
  //攻撃力
  public float AtackPower = 1.0f;
  //攻撃をする半径
  public float AtackZoneSize = 3.0f;
  //逃げない範囲
  public float RunStopSize = 30.0f;
  /// <summary>
  /// Units per second that jumpToTarget closes on the target during Atack1-1, and only when
  /// CouldJump is set.
  /// </summary>
  public float JumpSpeed = 10.0f;
  //振り向く速さ
  public float RotateSpeed = 1.0f;
  //会心の出る確率
  public float CriticalRate = 0.0f;
  /// <summary>
  /// Used only when both nearAttackType and farAttackType are empty. AtackType is then drawn from 1
  /// to this count inclusive.
  /// </summary>
  public int AtackPatternCount = 1;
  //攻撃する行動を取る時間（秒）
  public float ChangeActionTime = 5.0f;
  public bool CouldJump = false;
  //防御する確率
  public float DefenceRate = 0.1f;
  //ドロップ率
  public float CoinDropRateGold = 0.1f;
  /// <summary>
  /// Each drop rate is a probability from 0 to 1. dropItem multiplies it by 100 and compares it
  /// with a 0–100 roll.
  /// </summary>
  public float CoinDropRateSilver = 0.3f;
  public float CoinDropRateBronze = 0.6f;
  public float FoodDropRate = 0.1f;
  public float SakeDropRate = 0.1f;

  //対戦してるやつ
  private GameObject Target;
  //経路探索
  private NavMeshAgent NMAgent;
  protected Animator NPCAnimator;
  public STATE State;

  /// <summary>
  /// Indexed through UseWeapon and SubWeapon. A weapon's collider is enabled only between an attack
  /// start call and atackEnd, atackEndSp or cancelAtack.
  /// </summary>
  public Weapon[] Weapons;
  /// <summary>
  /// Indexed the same way as Weapons through UseWeapon, or directly by trailNo. Null entries are
  /// skipped everywhere.
  /// </summary>
  public WeaponTrail[] Trails;

  /// <summary>
  /// Maps each 1-based AtackType to a Weapons/Trails index at position AtackType-1. CouldDefence
  /// and the effect arrays use the same AtackType-1 index.
  /// </summary>
  public int[] UseWeapon;
  public int SubWeapon;
  //攻撃の種別
  public int[] nearAttackType;
  /// <summary>
  /// When the target is 3 units or more away, or nearAttackType is empty, the attack type is drawn
  /// from this list.
  /// </summary>
  public int[] farAttackType;
  //近接で攻撃をする際に出るエフェクト
  public GameObject[] BattleEffectsWithAtackStart;
  /// <summary>
  /// Spawned by atackEnd at the attacking weapon's position.
  /// </summary>
  public GameObject[] BattleEffects;
  /// <summary>
  /// Spawned by gunShot at the ray's hit point.
  /// </summary>
  public GameObject[] AttackHitEffects;
  //相手の攻撃を防御できるかどうか
  public bool[] CouldDefence;
  //ノックバックの力
  public float[] KnockPower;
  //ノックバックを激しくするか
  public bool[] ForceKnock;
  //行動を変更する際に経過を計るための時間
  private float CurrentTime;
  /// <summary>
  /// The next attack needs CurrentTime to be greater than this value plus ChangeActionTime.
  /// </summary>
  private float UpdateAgentTime;
  public AudioClip SoundAtack;
  public AudioClip SoundAtack2;
  public AudioClip SoundDamage;
  public AudioClip SoundDamage2;

  /// <summary>
  /// A snapshot taken in Start. Because it comes from the Enemy tag it includes this object, which
  /// mainGame skips.
  /// </summary>
  private GameObject[] FriendObjects;
  //Pauseの前の速さ
  private float BaseSpeed;
  //近頃移動距離の階差
  private Vector3 TargetPositionBias;
  /// <summary>
  /// Recorded at the end of every mainGame. pause snaps the body back to it.
  /// </summary>
  private Vector3 PrevPosition;
  /// <summary>
  /// checkCritical compares the previous and current state names, so it rolls once per entry into
  /// an attack state.
  /// </summary>
  private string AnimatorPrevState;
  private string AnimatorCurrentState;
  //クリティカルするかどうか
  private bool IsCritical;
  //ノックバックの基準
  private Vector3 KnockStartPosition;
  //ノックバックの移動
  private Vector3 KnockBackMovement;
  private float KnockSpeed;
  private float KnockSize;
  /// <summary>
  /// Set when the character comes near the world origin or touches a Wall. Only Start clears it.
  /// Once it is set, the character halts whenever the target is farther away than RunStopSize.
  /// </summary>
  private bool IsInWall;
  //端っこと逃げる間の階差
  private float InWallBias;
  private bool IsDropItem;
  /// <summary>
  /// CurrentTime of the last hit. mainGame restores root motion one second after it.
  /// </summary>
  private float ApplyDamageTime;
  /// <summary>
  /// State saved by pause and put back by unpause.
  /// </summary>
  private STATE PauseState;
  //一時停止のための速さ
  private Vector3 Velocity;
  //角速度
  private Vector3 AngularVelocity;
  //アニメーションの速さ
  private float AnimatorSpeed;
  /************************************************
  * eof Property
  ***********************************************/

  /************************************************
  * MonoBehavior functions
  ***********************************************/

  // Use this for initialization
  void Start () {
    // Reloads the save data so that the difficulty and sound settings read below are current.
    Save = SaveDataManager.getInstance();
    Save.Load();

    this.State = STATE.MAIN_GAME;

    //メインゲームを初期化
    this.GameMgr = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();

    NPCAnimator = this.gameObject.GetComponent<Animator>();
    NMAgent = this.gameObject.GetComponent<NavMeshAgent>();

    this.CurrentTime = 0.0f;
    this.UpdateAgentTime = 0.0f;
    this.ApplyDamageTime = 0.0f;

    //フレンドたちを集める
    this.FriendObjects = this.getFriendsObject();


    // Difficulty 0 scales HP, defence, drop rates and RunStopSize by 2/3 and ChangeActionTime by
    // 5/3. Difficulty 2 does the reverse, and any other value keeps the inspector values. For
    // example, HP 100 becomes 66.7 or 166.7. The later random draw for RunStopSize uses the scaled
    // value, so 30 at difficulty 2 becomes 50 and then a draw from 20 to 50.
    switch (Save.getDataAsInt(SaveDataManager.SAVE_KEY.DIFFICULTY)) {
      case(0):
        this.HP *= 2.0f/3.0f;
        this.DefenceRate *= 2.0f/3.0f;
        this.ChangeActionTime *= 5.0f/3.0f;
        this.CoinDropRateGold *= 2.0f/3.0f;
        this.CoinDropRateSilver *= 2.0f/3.0f;
        this.CoinDropRateBronze *= 2.0f/3.0f;
        this.FoodDropRate *= 2.0f/3.0f;
        this.SakeDropRate *= 2.0f/3.0f;
        this.RunStopSize *= 2.0f/3.0f;
        break;
      case(1):
        break;
      case(2):
        this.HP *= 5.0f/3.0f;
        this.DefenceRate *= 5.0f/3.0f;
        this.ChangeActionTime *= 2.0f/3.0f;
        this.CoinDropRateGold *= 5.0f/3.0f;
        this.CoinDropRateSilver *= 5.0f/3.0f;
        this.CoinDropRateBronze *= 5.0f/3.0f;
        this.FoodDropRate *= 5.0f/3.0f;
        this.SakeDropRate *= 5.0f/3.0f;
        this.RunStopSize *= 5.0f/3.0f;
        break;
    }

    //攻撃をカットする
    foreach(Weapon wp in this.Weapons)
      wp.collider.enabled = false;

    //エレクトが出ます
    foreach(WeaponTrail tr in this.Trails)
    {
      if(tr == null)
        continue;
      // Needs an AnimationController on the same object.
      this.gameObject.GetComponent<AnimationController>().AddTrail(tr);
      tr.SetTime(0.4f, 0.0f, 1.0f);
    }

    //Pauseのあとの速さ
    this.BaseSpeed = NMAgent.speed;
    //RunStopSizeを乱す
    RunStopSize = UnityEngine.Random.Range(RunStopSize*0.4f, RunStopSize);

    //Idle状態に入るまで
    NPCAnimator.SetBool("Arrive", true);

    this.IsInWall = false;
    // Gives each character its own origin radius for setting IsInWall, somewhere between 15 and 25
    // units.
    this.InWallBias = UnityEngine.Random.Range(0.0f, 10.0f);
    this.IsDropItem = false;
    // Captured after the difficulty scaling, so getBaseHP reports the scaled maximum.
    this.BaseHP = this.HP;

    // A saved sound flag of 0 mutes this object's AudioSource.
    if(Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_SOUND) == 0)
      audio.volume = 0.0f;
  }
	
	// Update is called once per frame
  void Update () {
    //ステートごとに関数を呼び出す
    // In PAUSE and DEATH nothing runs, but CurrentTime still advances below.
    switch(this.State)
    {
      case(STATE.MAIN_GAME):
        this.mainGame();
        break;
      default:
        break;
    }

    //時間
    this.CurrentTime += Time.deltaTime;

	}
  /************************************************
  * eof MonoBehavior functions
  ***********************************************/


  /************************************************
  * Methods
  ***********************************************/

  //メインゲームの動き
  public void mainGame() {
    //自分のターゲットがあるならば必ず実行
    if(this.Target != null) {
      //現在のアニメーションの再生状況（１なら再生終了さまの）
      AnimatorStateInfo stateInfo = NPCAnimator.GetCurrentAnimatorStateInfo(0);

      /**
       * Idle状態と Run 状態
       */
      if(stateInfo.IsName("Idle") || stateInfo.IsName("Run")) {

        //IdleのときのステートIdle
        if(stateInfo.IsName("Idle")) {
          // The recorded state name is read by applyDamage, checkCritical and other characters'
          // isTargetAtacking.
          this.AnimatorCurrentState = "Idle";
        } else if(stateInfo.IsName("Run")) {
          //stateInfo.IsName() の文字を変えるために 
          //RunのときのステートRun
          this.AnimatorCurrentState = "Run";
        }

        //自分とターゲットとの距離
        float distance = Vector3.Distance(this.gameObject.transform.position, this.Target.transform.position);
        // Stays true unless a friend within 2 units is closer to the target. For example, if this
        // character is 5 units from the target and a friend 1.5 units away is 4 units from it,
        // this character yields.
        bool AtackableTarget = true;
        GameObject nextTarget = null;

        bool isNearFriend = false;
        if(this.FriendObjects != null) {
          foreach(GameObject friend in this.FriendObjects) {
            if(friend == null || friend == this.gameObject)
              continue;
            float friendDistance = Vector3.Distance(this.gameObject.transform.position, friend.transform.position);
            if(friendDistance < 2.0f) {
              isNearFriend = true;
              nextTarget = friend;
              float targetDistanceOfFriend = Vector3.Distance(friend.transform.position, this.Target.transform.position);
              if(distance > targetDistanceOfFriend) {
                AtackableTarget = false;
                break;
              }
            }
          }
        }

        //inWallを共通に使うための記載
        NavMeshAgent nav = this.NMAgent;

        //NavMesheAgentがenableならばナビゲーターを機動
        if(nav.enabled) {
          //一緒にいる人たちと近過ぎたら避ける
          if(isNearFriend) {
            // A yielding character stands still and turns to face the target.
            if(!AtackableTarget) {
              nav.speed = 0.0f;
              this.lookAtTarget(this.Target);
            }
            else{
              // Beyond three times the attack radius, the agent heads for the target plus
              // TargetPositionBias, which is up to ±3 units on x and z, so a group spreads out.
              // Closer in, it heads straight for the target.
              if(distance > this.AtackZoneSize * 3)
                nav.SetDestination(this.Target.transform.position + this.TargetPositionBias);
              else
                nav.SetDestination(this.Target.transform.position);

              // The integer overload of Random.Range excludes its maximum, so this is a 1-in-10
              // chance each frame to restore full speed.
              if(UnityEngine.Random.Range(0, 10) == 1) {
                nav.speed = BaseSpeed;
              }
            }
          } else {
            //ターゲットが遠くにいるならターゲットの近くに行かせる
            if(distance > this.AtackZoneSize * 3) {
              nav.SetDestination(this.Target.transform.position + this.TargetPositionBias);
            }
            //近くにいるならターゲットに対して経路探索させる
            else {
              nav.SetDestination(this.Target.transform.position);
            }

            if(UnityEngine.Random.Range(0, 10) == 1) {
              nav.speed = BaseSpeed;
            }
          }
        }



        // Inside 4/3 of the stopping distance the agent creeps at 10% of BaseSpeed while turning.
        // For example, a stopping distance of 1.5 gives a radius of 2.
        if(distance < nav.stoppingDistance * 4.0f / 3.0f) {
          this.lookAtTarget(this.Target);
          nav.speed = BaseSpeed * 0.1f;
        }else if(!this.IsInWall) {
          // An enemy that yields to a nearer friend keeps the zero speed set above.
          if(AtackableTarget)
            this.NMAgent.speed = this.BaseSpeed;
          // Measured from the world origin, not from the target.
          if(this.transform.position.magnitude < 25.0f - this.InWallBias) {
            this.IsInWall = true;
          }
        } else {
          // After IsInWall is set, the character waits in place once the target is farther away
          // than RunStopSize.
          if(distance > this.RunStopSize) {
            this.lookAtTarget(this.Target);
            this.NMAgent.speed = 0.0f;
          }
        }




        //距離が２くらい頭スピードがゼロだったら・・・
        if(nav.speed - 0.01f > BaseSpeed*0.1f) {
          this.NPCAnimator.SetBool("Run", true);
          this.cancelAtack();
        }else if( this.Target.GetComponent<PlayerController>().isInAtackOnThisFrame() &&
            this.getEnemysTarget() == this.gameObject &&
            UnityEngine.Random.Range(0.0f, 100.0f) < this.DefenceRate*100.0f) {
          // Defence starts only when the player attacks this frame while targeting this character,
          // and only on a per-frame DefenceRate roll.
          this.NPCAnimator.SetBool("Run", false);
          this.NPCAnimator.SetBool("Defence", true);
        } else {
          // An attack starts when the target is within AtackZoneSize plus a 0.1 margin, the
          // cooldown has passed and the target is alive. Near types are used under 3 units, far
          // types otherwise, and 1..AtackPatternCount when both lists are empty.
          this.NPCAnimator.SetBool("Run", false);

          //各攻撃を決めるアルゴリズム
            //自分とターゲットとの距離が攻撃範囲以内にあり、攻撃のアップデートタイムを超えました
            //ゲームマネージャーからターゲットを探していて
            //ターゲットが存在するのかつ攻撃チュー以内場合
          if(distance - 0.1f < AtackZoneSize && CurrentTime > UpdateAgentTime + ChangeActionTime
                 && this.isTargetArrive()) {

            //設定した攻撃パターンの中でランダムに選ぶ
            int AtackType = 0;

            //連続してアタックなので決めた動作を繰り返します
            if(distance < 3f && this.nearAttackType.Length > 0)
              AtackType = nearAttackType[UnityEngine.Random.Range(0, nearAttackType.Length)];
            else if(this.farAttackType.Length > 0)
              AtackType = farAttackType[UnityEngine.Random.Range(0, farAttackType.Length)];
            else
              AtackType = UnityEngine.Random.Range(1, this.AtackPatternCount+1);

            NPCAnimator.SetBool("Atack", true);

            // The cooldown becomes a random 0.6–1.0 × ChangeActionTime plus the required
            // ChangeActionTime. With 5 seconds, the next attack comes 8 to 10 seconds later.
            NPCAnimator.SetInteger("AtackType", AtackType);
            //次の行動を考えるまでの時間
            this.UpdateAgentTime = CurrentTime
                                 + UnityEngine.Random.Range(ChangeActionTime*0.6f, ChangeActionTime);
          } else if(!this.NPCAnimator.GetBool("Atack")) {
            // When no attack is chosen and none is pending, colliders and trails are cut.
            this.cancelAtack();
          }
        }

        // Clears the damage and defence flags once the character is back in Idle or Run.
        this.NPCAnimator.SetBool("IsInDamage", false);
        this.NPCAnimator.SetBool("IsInDefence", false);



        /**
         * 攻撃する
         */
      } else if(stateInfo.IsName("Atack1-1")) {
        // Each attack state consumes the Atack request. When the target is in range, it rolls a
        // critical and sets the chain bool that leads into the next hit.
        this.AnimatorCurrentState = "Atack1-1";
        this.NPCAnimator.SetBool("Atack", false);
        this.NPCAnimator.SetBool("Run", false);

        //前回のアニメーションと違うならウェポンだけつなげる
        if(this.Target != null &&
          Vector3.Distance(this.gameObject.transform.position, this.Target.transform.position) < this.AtackZoneSize) {
          this.checkCritical();
          // Only this first hit lunges toward the target.
          this.jumpToTarget();

          NPCAnimator.SetBool("AtackChain01", true);
        }
        this.lookAtTarget(this.Target);

      } else if(stateInfo.IsName("Atack1-2")) {
        this.AnimatorCurrentState = "Atack1-2";
        this.NPCAnimator.SetBool("Atack", false);
        this.NPCAnimator.SetBool("Run", false);

        //前回のアニメーションと違うならウェポンだけつなげる
        if(this.Target != null &&
          Vector3.Distance(this.gameObject.transform.position, this.Target.transform.position) < this.AtackZoneSize) {
          this.checkCritical();
          NPCAnimator.SetBool("AtackChain02", true);
        }
        this.lookAtTarget(this.Target);

      } else if(stateInfo.IsName("Atack1-3")) {
        this.AnimatorCurrentState = "Atack1-3";
        this.NPCAnimator.SetBool("Atack", false);
        this.NPCAnimator.SetBool("Run", false);

        //前回のアニメーションと違うならウェポンだけつなげる
        if(this.Target != null &&
          Vector3.Distance(this.gameObject.transform.position, this.Target.transform.position) < this.AtackZoneSize) {
          this.checkCritical();
          NPCAnimator.SetBool("AtackChain03", true);
        }
        this.lookAtTarget(this.Target);

      } else if(stateInfo.IsName("Atack1-4")) {

        this.AnimatorCurrentState = "Atack1-4";
        this.NPCAnimator.SetBool("Atack", false);
        this.NPCAnimator.SetBool("Run", false);

        //前回のアニメーションと違うならウェポンだけつなげる
        if(this.Target != null &&
          Vector3.Distance(this.gameObject.transform.position, this.Target.transform.position) < this.AtackZoneSize) {
          // The fourth hit sets no chain bool, so the combo ends here.
          this.checkCritical();
        }
        this.lookAtTarget(this.Target);

      } else if(stateInfo.IsName("Atack2-1")) {
        //特別攻撃に内容3つかしてるから優しく作ります
        this.AnimatorCurrentState = "Atack2-1";
        this.NPCAnimator.SetBool("Atack", false);
        this.NPCAnimator.SetBool("Run", false);

        //前回のアニメーションと違うならウェポンだけつなげる
        if(this.Target != null &&
          Vector3.Distance(this.gameObject.transform.position, this.Target.transform.position) < this.AtackZoneSize) {
          this.checkCritical();
        }
        this.lookAtTarget(this.Target);

      } else if(stateInfo.IsName("Atack3-1")) {

        this.AnimatorCurrentState = "Atack3-1";
        this.NPCAnimator.SetBool("Atack", false);
        this.NPCAnimator.SetBool("Run", false);

        //前回のアニメーションと違うならウェポンだけつなげる
        if(this.Target != null &&
          Vector3.Distance(this.gameObject.transform.position, this.Target.transform.position) < this.AtackZoneSize) {
          this.checkCritical();
        }
        this.lookAtTarget(this.Target);

      } else if(stateInfo.IsName("Atack4-1")) {

        this.AnimatorCurrentState = "Atack4-1";
        this.NPCAnimator.SetBool("Atack", false);
        this.NPCAnimator.SetBool("Run", false);

        //前回のアニメーションと違うならウェポンだけつなげる
        if(this.Target != null &&
          Vector3.Distance(this.gameObject.transform.position, this.Target.transform.position) < this.AtackZoneSize) {
          this.checkCritical();
        }
        this.lookAtTarget(this.Target);

        /**
         * 防御する
         */
      } else if(stateInfo.IsName("Defence")) {
        this.AnimatorCurrentState = "Defence";

        // Defence holds if the player attacks this frame and a boosted roll passes. The chance is
        // DefenceRate+(1-DefenceRate)/2, so 0.1 becomes 0.55.
        PlayerController PlayerScript = this.Target.GetComponent<PlayerController>();
        if(PlayerScript.isInAtackOnThisFrame() &&
          UnityEngine.Random.Range(0.0f, 100.0f) < (DefenceRate+(1-DefenceRate)/2)*100.0f ) {
          this.NPCAnimator.SetBool("IsInDefence", true);
        } else if(this.isTargetAtacking()) {
          // Defence also holds while the target's current or previous animator state contains
          // Atack.
          this.NPCAnimator.SetBool("IsInDefence", true);
        } else {
          this.NPCAnimator.SetBool("Defence", false);
          this.NPCAnimator.SetBool("IsInDefence", false);
        }
        // A defending character can never land a stored critical.
        this.IsCritical = false;
        this.lookAtTarget(this.Target);

        // つまり ダメージを受ける
      } else if(stateInfo.IsName("Damage")) {
        this.AnimatorCurrentState = "Damage";

        // Consumes the Damage request and marks the hit so the animator does not re-trigger it.
        this.NPCAnimator.SetBool("Damage", false);
        this.NPCAnimator.SetBool("IsInDamage", true);
        this.NPCAnimator.SetBool("IsInDefence", false);

        //ノックバック後ろに飛ばすみたいなやつ
        if(Vector3.Distance(this.gameObject.transform.position, this.KnockStartPosition) < this.KnockSize) {
          // Subtracts the movement vector at KnockSpeed per second until the character is
          // KnockSize away from where setKnockBack was called.
          this.transform.position -= this.KnockBackMovement * this.KnockSpeed * Time.deltaTime;
        }

        /**
         * 死にます
         */
      } else if(stateInfo.IsName("Death")) {
        // IsInDeath guards the one-time death work: the enemy count drops once, physics stop, and
        // the layer changes to Dead.
        if(!this.NPCAnimator.GetBool("IsInDeath")) {
          this.NPCAnimator.SetBool("IsInDeath", true);
          this.GameMgr.decrementEnemyCount();
          this.rigidbody.isKinematic = true;
          this.gameObject.layer = LayerMask.NameToLayer("Dead");
        }
        this.cancelAtack();
      } else if(stateInfo.IsName("GameOver")) {
        // IsDropItem makes the drop happen once, even though this branch runs every frame.
        if(!this.IsDropItem) {
          this.dropItem(this.transform.position);
        }
        Destroy(this.gameObject, 3.0f);
      }

      // States not matched above leave AnimatorCurrentState at its last value, so the previous
      // state name carries over.
      this.AnimatorPrevState = this.AnimatorCurrentState;

    }



    //anythingありえる
    if(this.transform.position.y < -1.0f)
      this.transform.position -= Vector3.up*this.transform.position.y;


    // applyDamage turns root motion off. It comes back when the body is nearly still or more than
    // one second has passed since the last hit. Arrive is re-set only while HP is above 0.
    if(this.rigidbody.velocity.magnitude < 1f || this.ApplyDamageTime + 1.0f < this.CurrentTime) {
      this.NPCAnimator.applyRootMotion = true;
      if(this.IsArrive())
        this.NPCAnimator.SetBool("Arrive", true);
    }

    // On the result screen the target is cleared, so later frames skip the block above. A
    // character already in Death still gets its one-time count decrement here, but its layer is
    // not changed.
    if(this.GameMgr.State == GameManager.STATE.RESULT) {
      this.Target = null;
      if(this.NPCAnimator.GetCurrentAnimatorStateInfo(0).IsName("Death") && !this.NPCAnimator.GetBool("IsInDeath")) {
        this.NPCAnimator.SetBool("IsInDeath", true);
        this.GameMgr.decrementEnemyCount();
        this.rigidbody.isKinematic = true;
      }
      this.cancelAtack();
    }

    this.PrevPosition = this.transform.position;

  }

  /**
   * 敵対相手（味方と敵）を拾う
   */
  public GameObject[] getFriendsObject() {
    // Returns null when IsEnemy is false. As a side effect it sets Target to the first
    // Player-tagged object and rolls the ±3 unit approach offset.
    GameObject[] Friends = null;
    if(this.IsEnemy) {
      Friends = GameObject.FindGameObjectsWithTag("Enemy");
      this.Target = GameObject.FindGameObjectWithTag("Player");
      this.TargetPositionBias = new Vector3(UnityEngine.Random.Range(-3.0f, 3.0f),
                                            0.0f,
                                            UnityEngine.Random.Range(-3.0f, 3.0f));
    }

    return  Friends;
  }


  //防御できているかどうかを調べる
  public float applyDamage(float damage, bool isCritical, bool couldDefence = true) {

    // Full damage lands with no flinch while attacking, while an attack is pending, or once the
    // attack cooldown has passed. A defended, non-critical, defendable hit is cut to 10%, so 20
    // becomes 2. Any other hit lands in full and requests the Damage animation.
    if(this.AnimatorCurrentState.Contains("Atack") ||
       this.CurrentTime > this.UpdateAgentTime + this.ChangeActionTime ||
       this.NPCAnimator.GetBool("Atack")) {

    } else if(this.NPCAnimator.GetBool("IsInDefence") && !isCritical && couldDefence) {
        //ダメージを１０％に抑えます
        damage *= 0.1f;
    } else
      this.NPCAnimator.SetBool("Damage", true);

    // A result between 0 and 1 is raised to 1. For example, HP 5 taking 4.5 ends at 1, not 0.5.
    this.HP = Mathf.Max(0, this.HP - damage);

    //1未満なら1にする
    if(this.HP > 0.0f && this.HP < 1.0f)
      this.HP = 1.0f;


    //ダメージを食らうのアニメーションをする際にアニメーションの力のロークラフトの処理を出す
    this.NPCAnimator.applyRootMotion = false;
    // Arrive mirrors whether the character is still alive after this hit.
    if(IsArrive())
      this.NPCAnimator.SetBool("Arrive", true);
    else
      this.NPCAnimator.SetBool("Arrive", false);

    ApplyDamageTime = CurrentTime;

    // Returns the damage after defence reduction, not after clamping to the remaining HP.
    return damage;
  }

  //遊べるか？
  public bool IsArrive() {
    return this.HP > 0.0f;
  }

  /**
   * ターゲットのほうを向くのができる
   */
  public void lookAtTarget(GameObject target) {
    // Keeps the current rotation so the turn can be blended rather than snapped.
    Quaternion pastRotation = new Quaternion(
        this.transform.rotation.x,
        this.transform.rotation.y,
        this.transform.rotation.z,
        this.transform.rotation.w);
      this.transform.LookAt(target.transform.position);
      // Zeroing the x and z quaternion components keeps only the turn about the vertical axis.
      this.transform.rotation = new Quaternion(
          0.0f,
          this.gameObject.transform.rotation.y,
          0.0f,
          this.gameObject.transform.rotation.w);
      // Quaternion.Lerp clamps its factor to 0–1 and normalizes the result. With RotateSpeed 1 at
      // 60 fps, each frame moves about 1.7% of the way toward the target.
      this.transform.rotation = Quaternion.Lerp(pastRotation,
                                                this.transform.rotation,
                                                this.RotateSpeed*Time.deltaTime);
  }

  public void checkCritical() {
    // Only the first frame of a newly entered state rolls. The remaining frames keep the stored
    // result.
    if(this.AnimatorPrevState.CompareTo(AnimatorCurrentState) == 0)
      return;

    // For example, a CriticalRate of 0.2 gives a 20% chance.
    if(UnityEngine.Random.Range(0.0f, 100.0f) < CriticalRate*100.0f)
      this.IsCritical = true;
    else
      this.IsCritical = false;
  }



  public void hitAtack(GameObject target) {
    // Targets without a PlayerController take no damage and play no sound.
    PlayerController player = target.GetComponent<PlayerController>();

    if(player == null)
      return;

    Debug.Log("hit!!");
    // A base of 0.8–1.2 × AtackPower, multiplied by ten on a critical. AtackPower 10 gives 8–12,
    // or 80–120 on a critical.
    float damage =  UnityEngine.Random.Range(0.8f, 1.2f)*this.AtackPower;;

    if(IsCritical) {
      damage *= 10.0f;
    }

    int AtackType = this.NPCAnimator.GetInteger("AtackType");
    // Whether the player can defend depends on the current attack type's CouldDefence entry.
    player.applyDamage(damage, this.IsCritical, CouldDefence[AtackType-1]);

    if(SoundDamage != null) 
      audio.PlayOneShot(SoundDamage);
  }

  //コンバインの敵 大枠とってのが有れば「潰せ！」
  public bool isTargetArrive() {
    // Targets tagged neither Player nor Enemy count as not alive.
    if(this.Target.tag.CompareTo("Player") == 0)
      return this.Target.GetComponent<PlayerController>().HP > 0.0f;
    else if(this.Target.tag.CompareTo("Enemy") == 0)
      return this.Target.GetComponent<NPCController>().HP > 0.0f;

    return false;
  }


  //攻撃したかどうかを判定するため
  public bool isTargetAtacking() {
    // For a Player target, the previous animator state counts too, which widens the defence window
    // by a state.
    if(this.Target.tag.CompareTo("Player") == 0) {
      string state = this.Target.GetComponent<PlayerController>().getAnimatorState();
      string prevState = this.Target.GetComponent<PlayerController>().getAnimatorPrevState();
      if(state != null) {
        //Atackが含まれているならば・・・とりあえず終わり
        return state.Contains("Atack") || prevState.Contains("Atack");
      }

    } else if(this.Target.tag.CompareTo("Enemy") == 0) {
      string state = this.Target.GetComponent<NPCController>().getAnimatorState();
      if(state != null) {
        return state.Contains("Atack");
      }
    }
    return false;
  }

  /// <summary>
  /// Requires the target to carry a PlayerController.
  /// </summary>
  public GameObject getEnemysTarget() {
    return this.Target.GetComponent<PlayerController>().getTarget();
  }

  public string getAnimatorState() {
    return this.AnimatorCurrentState;
  }
  public string getAnimatorPrevState() {
    return this.AnimatorPrevState;
  }


  public void OnTriggerEnter(Collider other) {

  }

  //ノックバックの設定をする
  public void setKnockBack(Vector3 movement, float speed, float size) {
    // Knockback distance is measured from this position while the Damage state runs.
    this.KnockStartPosition =  this.transform.position;
    this.KnockBackMovement = movement;
    this.KnockSpeed = speed;
    this.KnockSize =size;
  }

  //攻撃をキャンセルする
  public void cancelAtack() {
    //攻撃の出る時間を全部きってから
    foreach(Weapon wp in this.Weapons)
      wp.collider.enabled = false;

    foreach(WeaponTrail tr in this.Trails)
    {
      if(tr == null)
        continue;
      tr.ClearTrail();
    }

    // Also drops any pending critical, so the next attack rolls fresh.
    this.IsCritical = false;
  }

  //アイテムのドロップ
  //引数の位置にでます
  public void  dropItem(Vector3 position) {

    // Food is tried first, then sake on an independent roll, and coins only when both fail. With
    // food 0.1 and sake 0.1, that gives 10% food, 9% sake and 81% coins.
    if(Random.Range(0.0f, 100.0f) < this.FoodDropRate*100.0f) {
      this.setFood(position);

    } else if(Random.Range(0.0f, 100) < this.SakeDropRate*100.0f) {
      this.setSake(position);

    } else {
      // Ten separate coin rolls. Each tries gold, then silver, then bronze, so anywhere from zero
      // to ten coins can appear.
      for(int i = 0; i < 10; ++i) {
        if(Random.Range(0.0f, 100) < this.CoinDropRateGold*100.0f ) {
          this.setCoinGold(position);
        } else if(Random.Range(0.0f, 100) < this.CoinDropRateSilver*100.0f ) {
          this.setCoinSilver(position);
        } else if(Random.Range(0.0f, 100) < this.CoinDropRateBronze*100.0f ) {
          this.setCoinBronze(position);
        }
      }
    }

    this.IsDropItem = true;
  }

  //アイテム入手の処理
  public void setCoinGold(Vector3 position) {
    // Each dropped item comes from a GameManager prefab and is destroyed after 10 seconds.
    GameObject itemGold = GameObject.Instantiate(this.GameMgr.ItemCoinGold) as GameObject;
    itemGold.transform.position = position;
    Destroy(itemGold, 10.0f);
  }
  public void setCoinSilver(Vector3 position) {
    GameObject itemSilver = GameObject.Instantiate(this.GameMgr.ItemCoinSilver) as GameObject;
    itemSilver.transform.position = position;
    Destroy(itemSilver, 10.0f);
  }
  public void setCoinBronze(Vector3 position) {
    GameObject itemBronze = GameObject.Instantiate(this.GameMgr.ItemCoinBronze) as GameObject;
    itemBronze.transform.position = position;
    Destroy(itemBronze, 10.0f);
  }
  public void setFood(Vector3 position) {
    GameObject itemFood = GameObject.Instantiate(this.GameMgr.ItemFood) as GameObject;
    itemFood.transform.position = position;
    Destroy(itemFood, 10.0f);
  }
  public void setSake(Vector3 position) {
    GameObject itemSake = GameObject.Instantiate(this.GameMgr.ItemSake) as GameObject;
    itemSake.transform.position = position;
    Destroy(itemSake, 10.0f);
  }


  /**
   * ターゲットに向かって飛び込む
   **/
  public void  jumpToTarget() {
    if(!CouldJump)
      return;

    // Closes in only while the target is farther away than half the attack radius. dir points from
    // the target to this character, so subtracting it moves toward the target.
    if(Vector3.Distance(this.gameObject.transform.position, this.Target.transform.position) > this.AtackZoneSize/2) {
      Vector3 dir = (this.transform.position - this.Target.transform.position).normalized;
      this.transform.position -= dir*JumpSpeed*Time.deltaTime;
    }
  }

  // 壁に着地した場合の処理（壁にぶつかると必ずHitします）、
  // 壁際の部分だけ止めるために作った
  void OnCollisionEnter(Collision collision) {
       // Touching any Wall-tagged object sets the flag that mainGame uses to halt far from the
       // target.
       if(collision.gameObject.tag.CompareTo("Wall") == 0){
          this.IsInWall = true;
      }
  }


  /************************************************
  * Animation 情報
  ***********************************************/

  //0以外ならSoundAtack2を流します
  public void atackStart(int IsUseSoundAtack2 = 0) {
    int AtackType = this.NPCAnimator.GetInteger("AtackType");
    // Enables the weapon mapped to the current AtackType. The SubWeapon index below is enabled on
    // every attack.
    this.Weapons[UseWeapon[AtackType-1]].collider.enabled = true;

    if(this.Weapons[SubWeapon] != null)
      this.Weapons[SubWeapon].collider.enabled = true;

    //何よりも サンプルとしてBattleEffects　の動きを描く
    if(this.getAnimatorState().Contains("Atack") && AtackType > 0
       && (this.BattleEffectsWithAtackStart.Length >= AtackType)
       && this.BattleEffectsWithAtackStart[AtackType-1] != null) {

      GameObject effect = GameObject.Instantiate(this.BattleEffectsWithAtackStart[AtackType-1]) as GameObject;

      // Setting parent keeps the world rotation. Restoring the prefab's own local rotation
      // afterwards makes it relative to the weapon.
      Quaternion rotation = new Quaternion(
          effect.transform.localRotation.x,
          effect.transform.localRotation.y,
          effect.transform.localRotation.z,
          effect.transform.localRotation.w);
      effect.transform.parent = this.Weapons[UseWeapon[AtackType-1]].transform;
      effect.transform.localPosition = Vector3.zero;
      effect.transform.localRotation = rotation;
    }

    WeaponTrail trail = this.Trails[UseWeapon[AtackType-1]];
    // A trail whose time is 0 starts here, and its time is then set to 0.4.
    if(trail != null && trail.time == 0.0f) {
      trail.StartTrail(0.4f, 0.5f);
      trail.time = 0.4f;
    }

    // A nonzero argument plays SoundAtack2 instead of SoundAtack.
    if(IsUseSoundAtack2 == 0) {
      if(this.SoundAtack != null)
        audio.PlayOneShot(this.SoundAtack);
    } else if(this.SoundAtack2 != null)
      audio.PlayOneShot(this.SoundAtack2);


  }


  public void atackEnd() {
    int AtackType = this.NPCAnimator.GetInteger("AtackType");

    // Spawns the closing effect for the current attack type before every collider and trail is
    // shut off.
    if(this.getAnimatorState().Contains("Atack") && AtackType > 0
       && this.BattleEffects[AtackType-1] != null) {
      GameObject effect = GameObject.Instantiate(this.BattleEffects[AtackType-1])as GameObject;
      effect.transform.position = this.Weapons[UseWeapon[AtackType-1]].transform.position;
    }
    
    foreach(Weapon wp in this.Weapons)
      wp.collider.enabled = false;

    foreach(WeaponTrail tr in this.Trails)
    {
      if(tr == null)
        continue;
      tr.ClearTrail();
    }

    this.IsCritical = false;
  }



  public void atackStartSp(int trailNo = 1) {
    // Same as atackStart, except that the trail is chosen directly by trailNo (default 1) instead
    // of through UseWeapon, there are no start effects, and SoundAtack always plays.
    int AtackType = this.NPCAnimator.GetInteger("AtackType");
    this.Weapons[UseWeapon[AtackType-1]].collider.enabled = true;

    if(this.Weapons[SubWeapon] != null)
      this.Weapons[SubWeapon].collider.enabled = true;

    if(this.Trails[trailNo] != null) {
      WeaponTrail trail = this.Trails[trailNo];
      if(trail != null && trail.time == 0.0f) {
        trail.StartTrail(0.4f, 0.4f);
      }
    }
    if(this.SoundAtack != null)
      audio.PlayOneShot(this.SoundAtack);

  }

  public void atackEndSp(int trailNo = -1) {
    // Clears every trail except index trailNo. The default of -1 matches no index, so all trails
    // are cleared.
    foreach(Weapon wp in this.Weapons)
      wp.collider.enabled = false;

    int i = 0;
    foreach(WeaponTrail tr in this.Trails)
    {
      // i increases for null entries too, so it always equals the array index.
      if(i++ == trailNo || tr == null)
        continue;
      tr.ClearTrail();
    }

    this.IsCritical = false;
  }


  public float getBaseHP() {
    return this.BaseHP;
  }

  public void pause() {
    // unpause restores what is saved here: the state, velocities, gravity, kinematic flag and
    // animator speed.
    this.PauseState = this.State;
    this.State = STATE.PAUSE;
    this.Velocity = this.rigidbody.velocity;
    this.AngularVelocity = this.rigidbody.angularVelocity;
    this.rigidbody.velocity = Vector3.zero;
    this.rigidbody.angularVelocity = Vector3.zero;
    this.rigidbody.useGravity = false;
    this.rigidbody.isKinematic = true;
    this.AnimatorSpeed = NPCAnimator.speed;
    this.NPCAnimator.speed = 0.0f;
    // Undoes any movement made after the last mainGame frame.
    this.transform.position = this.PrevPosition;
    this.NMAgent.enabled = false;
  }

  public void unpause() {
    this.State = this.PauseState;
    this.rigidbody.isKinematic = false;
    this.rigidbody.velocity = this.Velocity;
    this.rigidbody.angularVelocity = this.AngularVelocity;
    this.rigidbody.useGravity = true;
    this.NPCAnimator.speed = this.AnimatorSpeed;
    // The NavMeshAgent comes back on, while its speed keeps whatever value it had before the
    // pause.
    this.NMAgent.enabled = true;
  }

  public int getAtackType() {
    return NPCAnimator.GetInteger("AtackType");
  }

  public void gunShot() {
    RaycastHit hit;
    int AtackType = this.NPCAnimator.GetInteger("AtackType");
    // The ray starts at this character's position, raised by the weapon's world height and pushed
    // forward by the weapon's local z. It is cast forward for AtackZoneSize against the Player and
    // Enemy layers.
    if(Physics.Raycast(this.transform.position 
                       + (Vector3.up * this.Weapons[UseWeapon[AtackType-1]].transform.position.y)
                       + (this.transform.forward * this.Weapons[UseWeapon[AtackType-1]].transform.localPosition.z),
                       this.transform.forward, out hit,
                       AtackZoneSize,
                       (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("Enemy")) )) {
      Debug.Log(hit.collider.gameObject.name);
      PlayerController player = null;
      NPCController enemy = null;
      // The layer of the hit object decides whether it is treated as a player or an enemy.
      if(hit.collider.gameObject.layer == LayerMask.NameToLayer("Player")) {
        player = hit.collider.gameObject.GetComponent<PlayerController>();

      } else if(hit.collider.gameObject.layer == LayerMask.NameToLayer("Enemy")) {
        enemy = hit.collider.gameObject.GetComponent<NPCController>();
      }

      if(player != null) {
        Debug.Log("gun hit!!");
        float damage =  UnityEngine.Random.Range(0.8f, 1.2f)*this.AtackPower;

        if(IsCritical) {
          damage *= 10.0f;
        }

        // Shots deal 1/16 of a melee hit. AtackPower 16 gives 0.8–1.2, or 8–12 on a critical.
        damage /= 16.0f;

        player.applyDamage(damage, this.IsCritical, CouldDefence[AtackType-1]);
        
        GameObject effect = AttackHitEffects[AtackType-1];
        if(effect != null) {
          GameObject effectGene = GameObject.Instantiate(effect) as GameObject;
          effectGene.transform.position = hit.point;
          effectGene.transform.rotation = this.transform.rotation;
          // Turning the effect 180° about the up axis makes it face back toward the shooter.
          effectGene.transform.Rotate(Vector3.up*180.0f);
        }

        if(SoundDamage2 != null) 
          audio.PlayOneShot(SoundDamage2);
      } else if(enemy != null) {
        Debug.Log("gun hit!!");
        float damage =  UnityEngine.Random.Range(0.8f, 1.2f)*this.AtackPower;

        if(IsCritical) {
          damage *= 10.0f;
        }
        damage /= 16.0f;

        // Enemies take the same shot damage through their own applyDamage, so their defence rules
        // apply.
        enemy.applyDamage(damage, this.IsCritical, CouldDefence[AtackType-1]);
        
        GameObject effect = AttackHitEffects[AtackType-1];
        if(effect != null) {
          GameObject effectGene = GameObject.Instantiate(effect) as GameObject;
          effectGene.transform.position = hit.point;
          effectGene.transform.rotation = this.transform.rotation;
          effectGene.transform.Rotate(Vector3.up*180.0f);
        }

        if(SoundDamage2 != null) 
          audio.PlayOneShot(SoundDamage2);
      }
    }
  }


  /************************************************
  * eof Animation method
  ***********************************************/

  /************************************************
  * eof Methods
  ***********************************************/
} 
