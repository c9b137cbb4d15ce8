/*
 * Drives the player character in Unity. Start sets up either a posed, physics-frozen display model
 * for the shop or a playable character, and Update then runs MainGame or result each frame
 * according to State. MainGame merges keyboard axes with a virtual touch pad on the left half of
 * the screen and writes the result to Animator parameters. It then branches on the Animator's
 * current state name to start attacks, queue combo stages, defend and turn the body. Weapon
 * colliders and trails are switched on by atackStart and off by atackEnd or cancelAtack, and hits
 * flow through hitAtack into Score. UI callbacks only set flags that MainGame reads, and pause and
 * unpause must be called as a pair.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレイヤコントローラ
/// </summary>
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Loaded in Start; the shown code reads it only for the sound setting.
    /// </summary>
    private SaveDataManager Save;

    public enum ATACK_TYPE
    {
        TYPE_01_01 = 0,
    }

    public enum FIGHT_TYPE
    {
        //Normal 0 Special 1
        TYPE_01_01 = 0,
        TYPE_01_02 = 1,

        TYPE_02_01 = 2,
        TYPE_02_02 = 3,

        TYPE_03_01 = 4,
        TYPE_03_02 = 5,
    }

    /// <summary>
    /// Update acts only on MAIN_GAME and RESULT, so PAUSE, DEATH and SHOP mean no per-frame logic
    /// runs.
    /// </summary>
    public enum STATE
    {
        MAIN_GAME = 0,
        PAUSE,
        DEATH,
        RESULT,
        SHOP
    }

    /// <summary>
    /// Public so other components can switch it; pause stores the current value in PauseState, and
    /// unpause writes it back.
    /// </summary>
    public STATE State;

    /// <summary>
    /// アニメーター
    /// </summary>
    protected Animator PlayerAnimator;

    /// <summary>
    /// コスト
    /// </summary>
    public int Cost = 1000;

    /// <summary>
    /// 基本HP
    /// </summary>
    private float BaseHP;

    /// <summary>
    /// HP
    /// </summary>
    public float HP = 100;

    /// <summary>
    /// 基本MP
    /// </summary>
    private float BaseMP;

    /// <summary>
    /// MP
    /// </summary>
    public float MP = 100;

    /// <summary>
    /// MP回復の割合(MP回復レート)
    /// </summary>
    public float MPGlowRate = 1;

    /// <summary>
    /// 攻撃力
    /// </summary>
    public float AtackPower = 1;

    /// <summary>
    /// Used by hitAtack in place of AtackPower whenever IsSpecialAtack is set.
    /// </summary>
    public float AtackPowerSpecial;

    /// <summary>
    /// クリティカル率(0.0~1.0)
    /// </summary>
    public float CriticalRate = 0.03f;

    /// <summary>
    /// 方向転換にかかる時間
    /// </summary>
    public float DirectionDampTime = 0.25f;

    /// <summary>
    /// 武器
    /// </summary>
    public Weapon[] Weapons;

    /// <summary>
    /// トレイルエフェクト
    /// </summary>
    public WeaponTrail[] Trails;

    /// <summary>
    /// 武器番号
    /// </summary>
    public int[] UseWeapon;

    /// <summary>
    /// サブ武器番号
    /// </summary>
    public int SubWeapon;

    /// <summary>
    /// 防御できるかのフラグ
    /// </summary>
    public bool[] CouldDefence;

    /// <summary>
    /// ジャンプする力
    /// </summary>
    public float JumpSpeed = 10;

    /// <summary>
    /// 攻撃処理の繰り返し数
    /// </summary>
    public int AtackPatternCount = 1;

    /// <summary>
    /// 目標方向を向く時の半径
    /// </summary>
    public float AtackZoneSize = 3;

    /// <summary>
    /// タップ開始地点の配列
    /// </summary>
    private Vector2[] PositionTouchStartPoints;

    /// <summary>
    /// タップ開始地点
    /// </summary>
    private Vector2 PositionTouchStart;

    /// <summary>
    /// 現在のタップ地点
    /// </summary>
    private Vector2 PositionTouch;

    /// <summary>
    /// HP回復速度
    /// </summary>
    public float HealSpeed = 1;

    // 音
    public AudioClip SoundAtack;
    /// <summary>
    /// Played by hitAtack each time this character's weapon lands on an NPC, not when this
    /// character is hurt.
    /// </summary>
    public AudioClip SoundDamage;

    /// <summary>
    /// ボタンにより攻撃したか
    /// </summary>
    private bool IsButtonAtack;

    /// <summary>
    /// Set by defenceStart and cleared by defenceEnd; MainGame treats it the same as holding
    /// Button02.
    /// </summary>
    private bool IsButtonDefence;

    /// <summary>
    /// Found by tag in Start on both paths; it tells Start which scene is running, and MainGame
    /// asks it which player character is in use.
    /// </summary>
    private SceneManager SceneMgr;
    /// <summary>
    /// Looked up only on the main-game path of Start, so MainGame, hitAtack and applyDamage depend
    /// on that path having run.
    /// </summary>
    private GameManager GameMgr;
    private StageManager StageMgr;

    /// <summary>
    /// スコア
    /// </summary>
    private float Score;

    /// <summary>
    /// ダメージを受けた回数
    /// </summary>
    private int DamageCount;

    /// <summary>
    /// ガードをした回数
    /// </summary>
    private int GurdCount;

    /// <summary>
    /// Becomes true when a hit lands while DamageCount is still 0; nothing after Start sets it back
    /// to false.
    /// </summary>
    private bool IsFirstAttack;

    /// <summary>
    /// 攻撃の目標
    /// </summary>
    private GameObject AtackTarget;

    /// <summary>
    /// クリティカル判定
    /// </summary>
    private bool IsCritical;

    /// <summary>
    /// 必殺技による攻撃状態フラグ
    /// </summary>
    private bool IsSpecialAtack;

    /// <summary>
    /// アニメーションの前回と現在の状態
    /// </summary>
    private string AnimatorPrevState;
    /// <summary>
    /// Written each frame from the Animator's base-layer state name. checkCritical compares it with
    /// AnimatorPrevState, so a critical roll happens only on the first frame of each new attack
    /// state.
    /// </summary>
    private string AnimatorCurrentState;

    // アニメーションイベントで配置したSound For Animation関数の状態を記録
    private bool IsPlaysoundAtack01 = false;
    /// <summary>
    /// There is one flag per combo stage, 1 to 10. playAtackSound sets a flag after playing, so
    /// each stage sounds once, and initSoundAtack clears all ten flags while Idle.
    /// </summary>
    private bool IsPlaysoundAtack02 = false;
    private bool IsPlaysoundAtack03 = false;
    private bool IsPlaysoundAtack04 = false;
    private bool IsPlaysoundAtack05 = false;
    private bool IsPlaysoundAtack06 = false;
    private bool IsPlaysoundAtack07 = false;
    private bool IsPlaysoundAtack08 = false;
    private bool IsPlaysoundAtack09 = false;
    private bool IsPlaysoundAtack10 = false;

    // 吹っ飛ばし判定
    private Vector3 KnockBackMovement;

    /// <summary>
    /// Cleared at the start of every MainGame call and set only on the frame an attack begins from
    /// Idle or Run, so isInAtackOnThisFrame reports just that frame.
    /// </summary>
    private bool IsInAtackOnThisFrame;

    /// <summary>
    /// Seconds since Start, counted in Update whatever the State, including during pause.
    /// </summary>
    private float CurrentTime;

    /// <summary>
    /// Set to CurrentTime in applyDamage. MainGame turns root motion back on once more than one
    /// second has passed since then, or sooner if the body has slowed down.
    /// </summary>
    private float ApplyDamageTime;

    /// <summary>
    /// The State value that unpause returns to.
    /// </summary>
    private PlayerController.STATE PauseState;
    /// <summary>
    /// Rigidbody motion stashed by pause and restored by unpause, together with AngularVelocity and
    /// AnimatorSpeed below.
    /// </summary>
    private Vector3 Velocity;
    private Vector3 AngularVelocity;
    private float AnimatorSpeed;

    /// <summary>
    /// MP paid for each special attack. The checks use MP &gt; 30, so a character with exactly 30
    /// MP can't start one.
    /// </summary>
    private readonly float SpecialAtackCost = 30;
    /// <summary>
    /// Position at the end of the last MainGame frame; pause moves the character back to it.
    /// </summary>
    private Vector3 PrevPosition;

    private int AtackNo;

    /// <summary>
    /// Latched by specialAtack. In Idle it is either used on the next frame or cleared by
    /// cancelAtack in the no-attack branch. In Run it stays set while MP is 30 or less.
    /// </summary>
    private bool IsTriggerSpecialAtack;

    // Use this for initialization
    void Start ()
    {
        // Save data is loaded first because the sound setting at the end of Start reads it.
        Save = SaveDataManager.getInstance();
        Save.Load();

        // In the shop scene only the animator and the pose are prepared before returning. GameMgr,
        // StageMgr, the touch buffer and BaseHP/BaseMP stay unset there, and Update does nothing
        // in SHOP.
        SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
        if (SceneMgr.getCurrentScene() == SceneManager.SCENE.SHOP)
        {
            State = STATE.SHOP;
            // Kinematic, so physics doesn't move the display model.
            rigidbody.isKinematic = true;
            PlayerAnimator = gameObject.GetComponent<Animator>();
            PlayerAnimator.SetBool("Arrive", true);
            // Turned 180 degrees about the vertical axis before the early return.
            transform.Rotate(Vector3.up * 180);
            return;
        }

        State = STATE.MAIN_GAME;

        // 取得系
        PlayerAnimator = gameObject.GetComponent<Animator>();
        GameMgr = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
        StageMgr = GameObject.FindGameObjectWithTag("Stage").GetComponent<StageManager>();
        // Every weapon collider starts disabled; atackStart or atackStartSp enables them during an
        // attack.
        foreach (Weapon w in Weapons)
        {
            w.collider.enabled = false;
        }

        // Null slots in Trails are skipped. Each real trail is registered with the
        // AnimationController on this same object, which must therefore exist.
        foreach (WeaponTrail t in Trails)
        {
            if (t == null)
            {
                continue;
            }

            gameObject.GetComponent<AnimationController>().AddTrail(t);
            t.SetTime(0.4f, 0.0f, 1.0f);
        }

        // Holds one start point per touch index for at most five touches; MainGame ignores touches
        // at index 5 and above.
        PositionTouchStartPoints = new Vector2[5];

        IsButtonAtack = false;
        IsButtonDefence = false;
        IsSpecialAtack = false;
        IsTriggerSpecialAtack = false;

        // 初期化処理
        PlayerAnimator.SetBool("Arrive", true);
        PlayerAnimator.SetInteger("AtackType", 1);
        // The inspector values of HP and MP become the caps used by addHP, addMP and MP
        // regeneration.
        BaseHP = HP;
        BaseMP = MP;
        CurrentTime = 0;
        ApplyDamageTime = 0f;

        // スタート
        State = STATE.MAIN_GAME;

        // スコアの初期化
        Score = 0;
        DamageCount = 0;

        // パリィ数の初期化
        GurdCount = 0;
        IsFirstAttack = false;

        // 連続攻撃関係
        AtackNo = 0;

        // A saved USE_SOUND of 0 sets this object's AudioSource volume to 0, which silences every
        // PlayOneShot in this class.
        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_SOUND) == 0)
        {
            audio.volume = 0;
        }
    }
	
	// Update is called once per frame
	// ゲームの処理メイン
	void Update()
    {
        // No case handles PAUSE, DEATH or SHOP, so those states skip straight to the time count.
        switch (State)
        {
            case STATE.MAIN_GAME:
                MainGame();
                break;

            case STATE.RESULT:
                result();
                break;
        }

        // 時間カウント
        CurrentTime += Time.deltaTime;
    }

    /// <summary>
    /// ゲームメイン
    /// </summary>
    public void MainGame()
    {
        // Reset before any input is read so the flag never carries over from an earlier frame.
        IsInAtackOnThisFrame = false;

        // All per-frame input handling, state branching and facing logic that reads Animator
        // parameters is inside this check.
        if (PlayerAnimator)
        {
            // Layer 0 is read once, before any parameter is changed, so every branch below sees
            // the state the Animator had at the start of this frame.
            AnimatorStateInfo currentBaseState = PlayerAnimator.GetCurrentAnimatorStateInfo(0);

            // 移動のスピードと回転の速度を決める
            float h = Input.GetAxisRaw("Horizontal");
            float v = Input.GetAxisRaw("Vertical");
            // The keyboard or stick axes are the default input. The first valid left-half touch
            // drag replaces them after the loop.
            bool isPadTouched = false;
            float padH = h;
            float padV = v;
            Vector2 touchStart = Vector2.zero;
            Vector2 touchCurrent = Vector2.zero;
            // Touches are scanned by index up to the buffer size. Once isPadTouched is set, later
            // touches only update their stored start points and never drive the pad.
            for (int i = 0; i < Input.touchCount && i < PositionTouchStartPoints.Length; ++i)
            {
                // スクリーンの左半分でタッチをされた場合のみ速度を保管する
                if (Input.GetTouch(i).position.x > Screen.width * 0.5f)
                {
                    // Right-half touches are left for other on-screen controls and never reach the
                    // pad.
                    continue;
                }

                // タップした瞬間
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    // とりあえず保存
                    PositionTouchStartPoints[i] = Input.GetTouch(i).position;
                }

                // タップしている間か、タップしている指が動いているか、指が止まっている
                else if (Input.GetTouch(i).phase == TouchPhase.Stationary || Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Canceled)
                {
                    // GameMgr decides whether the finger began on a GUI element, and such touches
                    // never steer. Canceled is handled like a held finger, so a cancelled touch
                    // still steers on that frame.
                    bool isTapGUI = GameMgr.checkIsTapGUI(PositionTouchStartPoints[i]);

                    // ユーザーグループが入力してすでに有効になっている入力がなければ有効にする
                    if (!isPadTouched && !isTapGUI)
                    {
                        touchStart = PositionTouchStartPoints[i];
                        touchCurrent = Input.GetTouch(i).position;
                        // The pad offset is measured from this finger's start point and divided
                        // by VirtualPadSize. It is clamped to -1..1, so a drag of VirtualPadSize
                        // pixels or more gives full input.
                        padH = Mathf.Min(1, Mathf.Max(-1, (Input.GetTouch(i).position.x - touchStart.x) / GameMgr.VirtualPadSize));
                        // With a VirtualPadSize of 100, a finger 40 pixels above its start gives
                        // padV 0.4, and one 300 pixels below gives -1.
                        padV = Mathf.Min(1, Mathf.Max(-1, (Input.GetTouch(i).position.y - touchStart.y) / GameMgr.VirtualPadSize));
                        isPadTouched = true;
                    }
                }

                // タップした指がなくなる時
                else if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    // The last slot has no slot after it to copy from, so an ending touch there
                    // leaves the buffer unchanged.
                    if (i >= PositionTouchStartPoints.Length - 1)
                    {
                        continue;
                    }

                    // An ending touch at index i takes the start point stored at i+1. Only that
                    // single slot moves down; the slots after it are not shifted.
                    PositionTouchStartPoints[i] = PositionTouchStartPoints[i + 1];
                }
            }

            // 指がタップされている場合
            if (isPadTouched)
            {
                // Exposed through getPositionTouchStart and getPositionTouch; both read as zero
                // whenever no pad touch is active.
                PositionTouchStart = touchStart;
                PositionTouch = touchCurrent;
                h = padH;
                v = padV;
            }
            else
            {
                PositionTouchStart = Vector2.zero;
                PositionTouch = Vector2.zero;
            }

            // Speed is the squared input length. A diagonal key press gives 2 and a half push on
            // one axis gives 0.25, so the 0.1 threshold used below means an input length of about
            // 0.32.
            PlayerAnimator.SetFloat("Speed", h * h + v * v);
            // Both direction parameters are damped over DirectionDampTime seconds, so they
            // approach h and v gradually instead of jumping.
            PlayerAnimator.SetFloat("HorizontalPower", h, DirectionDampTime, Time.deltaTime);
            PlayerAnimator.SetFloat("VerticalPower", v, DirectionDampTime, Time.deltaTime);

            // Defence can't interrupt a special attack. Otherwise, holding defence on any frame
            // clears Atack and cancels the attack, whatever the current state is.
            if (!IsSpecialAtack)
            {
                // 防ぐ
                if (Input.GetButton("Button02") || IsButtonDefence)
                {
                    // GurdCount rises once per press, on the frame Defence goes from false to
                    // true, not once for each frame it is held.
                    if (!PlayerAnimator.GetBool("Defence"))
                    {
                        GurdCount++;
                    }
                    PlayerAnimator.SetBool("Defence", true);
                    PlayerAnimator.SetBool("Atack", false);
                    cancelAtack();
                }
            }

            // The Idle branch ends special mode once Atack is off, starts a normal or special
            // attack or a run, and resets the per-combo flags on every Idle frame.
            if (currentBaseState.IsName("Idle"))
            {
                AnimatorCurrentState = "Idle";
                if (!PlayerAnimator.GetBool("Atack"))
                {
                    // Special mode ends only back in Idle with no attack pending, so applyDamage
                    // ignores hits for the whole special animation.
                    IsSpecialAtack = false;
                }

                // 攻撃
                if (Input.GetButton("Button01") || IsButtonAtack)
                {
                    // A normal attack is checked first, so it wins when both attack inputs arrive
                    // in the same frame.
                    PlayerAnimator.SetInteger("AtackType", 1);
                    PlayerAnimator.SetBool("Atack", true);

                    // A fresh target is picked at each attack start. The character only turns
                    // toward it when it is closer than AtackZoneSize, which is 3 by default.
                    AtackTarget = getNearAtackTarget();
                    if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                    {
                        lookAtTarget(AtackTarget);
                    }

                    IsInAtackOnThisFrame = true;
                }

                else if ((Input.GetButton("Button03") || IsTriggerSpecialAtack) && MP > SpecialAtackCost && !IsSpecialAtack)
                {
                    // Needs MP strictly above 30 and no special already running, and MP is paid
                    // before the animation starts; for example, 45 MP leaves 15.
                    PlayerAnimator.SetInteger("AtackType", 2);
                    MP -= SpecialAtackCost;
                    PlayerAnimator.SetBool("Atack", true);

                    AtackTarget = getNearAtackTarget();
                    if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                    {
                        lookAtTarget(AtackTarget);
                    }

                    IsSpecialAtack = true;
                    IsTriggerSpecialAtack = false;
                    IsInAtackOnThisFrame = true;
                }

                // 待機
                else
                {
                    // 移動
                    if (PlayerAnimator.GetFloat("Speed") > 0.1f)
                    {
                        // Starting to run also clears any leftover attack state, target and trails
                        // through cancelAtack.
                        PlayerAnimator.SetBool("Run", true);
                        cancelAtack();
                    }

                    else
                    {
                        cancelAtack();
                    }
                }

                // Back in Idle the damage and defence flags are cleared, and clearing the sound
                // flags lets every combo stage sound again in the next combo.
                PlayerAnimator.SetBool("IsInDamage", false);
                PlayerAnimator.SetBool("IsInDefence", false);
                initSoundAtack();
                AtackNo = 0;
            }

            // 移動中
            else if (currentBaseState.IsName("Run"))
            {
                AnimatorCurrentState = "Run";
                // Running stops once the squared input drops below 0.1.
                if (PlayerAnimator.GetFloat("Speed") < 0.1f)
                {
                    PlayerAnimator.SetBool("Run", false);
                }

                // 攻撃
                if (Input.GetButton("Button01") || IsButtonAtack)
                {
                    PlayerAnimator.SetInteger("AtackType", 1);
                    PlayerAnimator.SetBool("Atack", true);

                    AtackTarget = getNearAtackTarget();
                    if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                    {
                        lookAtTarget(AtackTarget);
                    }

                    IsInAtackOnThisFrame = true;
                }

                else if (Input.GetButton("Button03") || IsTriggerSpecialAtack)
                {
                    // Run tests the special-attack conditions one by one and has no else branch,
                    // so a latched trigger that fails the MP test is kept instead of cleared.
                    if (MP > SpecialAtackCost)
                    {
                        if (!IsSpecialAtack)
                        {
                            PlayerAnimator.SetInteger("AtackType", 2);
                            MP -= SpecialAtackCost;
                            PlayerAnimator.SetBool("Atack", true);

                            AtackTarget = getNearAtackTarget();
                            if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                            {
                                lookAtTarget(AtackTarget);
                            }

                            IsSpecialAtack = true;
                            IsTriggerSpecialAtack = false;
                            IsInAtackOnThisFrame = true;
                        }
                    }
                }

                // Running also drops any leftover critical flag, so the screen shake from GameMgr
                // stops.
                IsCritical = false;
            }

            // 攻撃中
            else if (currentBaseState.IsName("Atack1-1"))
            {
                // Each combo stage clears the flag that led into it and, while the attack input is
                // held, sets the next AtackChain flag. Holding the input through stage N therefore
                // queues stage N+1.
                AnimatorCurrentState = "Atack1-1";
                PlayerAnimator.SetBool("Atack", false);
                PlayerAnimator.SetBool("Run", false);

                if (Input.GetButton("Button01") || IsButtonAtack)
                {
                    PlayerAnimator.SetBool("AtackChain01", true);

                    // Re-facing in a combo stage happens only while the attack input is held and
                    // the target is within AtackZoneSize.
                    if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position ) < AtackZoneSize)
                    {
                        lookAtTarget(AtackTarget);
                    }
                }

                // 目標が攻撃圏内にいたらクリティカル判定とジャンプ
                if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                {
                    // A target inside AtackZoneSize gets one critical roll per stage and pulls the
                    // character toward it each frame.
                    checkCritical();
                    jumpToTarget();
                }

                // The stage number passed here selects the flag that keeps this swing sound to
                // once per combo.
                playAtackSound(1);
            }

            else if (currentBaseState.IsName("Atack1-2"))
            {
                AnimatorCurrentState = "Atack1-2";
                // Stages 2 to 9 repeat the stage-1 steps with their own chain flag and sound
                // index.
                PlayerAnimator.SetBool("AtackChain01", false);
                if (Input.GetButton("Button01") || IsButtonAtack)
                {
                    PlayerAnimator.SetBool("AtackChain02", true);


                    if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position ) < AtackZoneSize)
                    {
                        lookAtTarget(AtackTarget);
                    }
                }

                // 目標が攻撃圏内にいたらクリティカル判定とジャンプ
                if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                {
                    checkCritical();
                    jumpToTarget();
                }

                playAtackSound(2);
            }

            else if (currentBaseState.IsName("Atack1-3"))
            {
                AnimatorCurrentState = "Atack1-3";
                PlayerAnimator.SetBool("AtackChain02", false);
                if (Input.GetButton("Button01") || IsButtonAtack)
                {
                    PlayerAnimator.SetBool("AtackChain03", true);

                    if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                    {
                        lookAtTarget(AtackTarget);
                    }
                }

                // 目標が攻撃圏内にいたらクリティカル判定とジャンプ
                if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                {
                    checkCritical();
                    jumpToTarget();
                }

                // カリーナの頭打は足が長いため
                if (SceneMgr.getPlayer() != SceneManager.PLAYER.PLAYER2)
                {
                    playAtackSound(3);
                }
            }

            else if (currentBaseState.IsName("Atack1-4"))
            {
                AnimatorCurrentState = "Atack1-4";
                PlayerAnimator.SetBool("AtackChain03", false);
                if (Input.GetButton("Button01") || IsButtonAtack)
                {
                    PlayerAnimator.SetBool("AtackChain04", true);

                    if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                    {
                        lookAtTarget(AtackTarget);
                    }
                }

                // 目標が攻撃圏内にいたらクリティカル判定とジャンプ
                if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                {
                    checkCritical();
                    jumpToTarget();
                }

                playAtackSound(4);
            }

            else if (currentBaseState.IsName("Atack1-5"))
            {
                AnimatorCurrentState = "Atack1-5";
                PlayerAnimator.SetBool("AtackChain04", false);
                if (Input.GetButton("Button01") || IsButtonAtack)
                {
                    PlayerAnimator.SetBool("AtackChain05", true);

                    if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                    {
                        lookAtTarget(AtackTarget);
                    }
                }

                // 目標が攻撃圏内にいたらクリティカル判定とジャンプ
                if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                {
                    checkCritical();
                    jumpToTarget();
                }

                playAtackSound(5);
            }

            else if (currentBaseState.IsName("Atack1-6"))
            {
                AnimatorCurrentState = "Atack1-6";
                PlayerAnimator.SetBool("AtackChain05", false);
                if (Input.GetButton("Button01") || IsButtonAtack)
                {
                    PlayerAnimator.SetBool("AtackChain06", true);

                    if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position ) < AtackZoneSize)
                    {
                        lookAtTarget(AtackTarget);
                    }
                }

                // 目標が攻撃圏内にいたらクリティカル判定とジャンプ
                if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                {
                    checkCritical();
                    jumpToTarget();
                }

                playAtackSound(6);
            }

            else if (currentBaseState.IsName("Atack1-7"))
            {
                AnimatorCurrentState = "Atack1-7";
                PlayerAnimator.SetBool("AtackChain06", false);
                if (Input.GetButton("Button01") || IsButtonAtack)
                {
                    PlayerAnimator.SetBool("AtackChain07", true);

                    if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                    {
                        lookAtTarget(AtackTarget);
                    }
                }

                // 目標が攻撃圏内にいたらクリティカル判定とジャンプ
                if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                {
                    checkCritical();
                    jumpToTarget();
                }

                playAtackSound(7);
            }

            else if (currentBaseState.IsName("Atack1-8"))
            {
                AnimatorCurrentState = "Atack1-8";
                PlayerAnimator.SetBool("AtackChain07", false);
                if (Input.GetButton("Button01") || IsButtonAtack)
                {
                    PlayerAnimator.SetBool("AtackChain08", true);

                    if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position ) < AtackZoneSize)
                    {
                        lookAtTarget(AtackTarget);
                    }
                }

                // 目標が攻撃圏内にいたらクリティカル判定とジャンプ
                if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                {
                    checkCritical();
                    jumpToTarget();
                }

                playAtackSound(8);
            }

            else if (currentBaseState.IsName("Atack1-9"))
            {
                AnimatorCurrentState = "Atack1-9";
                PlayerAnimator.SetBool("AtackChain08", false);
                if (Input.GetButton("Button01") || IsButtonAtack)
                {
                    PlayerAnimator.SetBool("AtackChain09", true);

                    if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position ) < AtackZoneSize)
                    {
                        lookAtTarget(AtackTarget);
                    }
                }

                // 目標が攻撃圏内にいたらクリティカル判定とジャンプ
                if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                {
                    checkCritical();
                    jumpToTarget();
                }

                playAtackSound(9);
            }

            else if (currentBaseState.IsName("Atack1-10"))
            {
                // Stage 10 is the last stage: it sets no chain flag and ignores the attack input.
                AnimatorCurrentState = "Atack1-10";
                PlayerAnimator.SetBool("AtackChain09", false);
                if (AtackTarget != null && Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) < AtackZoneSize)
                {
                    checkCritical();
                    jumpToTarget();
                }

                playAtackSound(10);
            }



            else if (currentBaseState.IsName("Atack2-1"))
            {
                // Entering the special animation clears Atack and Run and sets IsSpecialAtack on
                // every frame it lasts.
                AnimatorCurrentState = "Atack2-1";
                PlayerAnimator.SetBool("Atack", false);
                PlayerAnimator.SetBool("Run", false);
                IsSpecialAtack = true;
            }

            // 防ぐモーション
            else if (currentBaseState.IsName("Defence"))
            {
                AnimatorCurrentState = "Defence";
                // Releasing both the button and the UI defence flag ends the guard. While either
                // is held, IsInDefence stays true, and applyDamage reads it to cut damage to a
                // tenth.
                if (!Input.GetButton("Button02") && !IsButtonDefence)
                {
                    PlayerAnimator.SetBool("Defence", false);
                    PlayerAnimator.SetBool("IsInDefence", false);
                }

                else
                {
                    PlayerAnimator.SetBool("IsInDefence", true);
                }

                // Runs on every frame in Defence, keeping weapons disabled and the target cleared.
                cancelAtack();
            }

            else if (currentBaseState.IsName("Damage"))
            {
                AnimatorCurrentState = "Damage";
                // Damage acts as a one-shot request: it is cleared as soon as the Damage state is
                // entered, while IsInDamage stays set until Idle.
                PlayerAnimator.SetBool("Damage", false);
                PlayerAnimator.SetBool("IsInDamage", true);
                cancelAtack();
            }

            else if (currentBaseState.IsName("Death"))
            {
                // Death and GameOver don't update AnimatorCurrentState, so it keeps the name of
                // the last state recorded before them.
                PlayerAnimator.SetBool("IsInDeath", true);
                cancelAtack();
            }

            else if (currentBaseState.IsName("GameOver"))
            {
                
            }

            // 移動方向によりラープで軸を調整
            float horizontalPower = PlayerAnimator.GetFloat("HorizontalPower");
            // These are the damped values, not the raw input, so turning follows DirectDampTime
            // smoothing.
            float verticalPower = PlayerAnimator.GetFloat("VerticalPower");

            // 待機中と移動中のみ
            if (currentBaseState.IsName("Idle") || currentBaseState.IsName("Run"))
            {
                // 移動中でカメラの制御が完了してたら
                // The damped directions lag behind Speed; until one passes 0.1 there is no way to face.
                if (PlayerAnimator.GetFloat("Speed") > 0.1f && (Mathf.Abs(horizontalPower) > 0.1f || Mathf.Abs(verticalPower) > 0.1f) && Camera.main.GetComponent<GameCameraController>().getDistanceBetweenTarget() < 0.1f)
                {
                    // Turning also waits until GameCameraController reports less than 0.1 distance
                    // to its target. Each axis then adds the camera's right or forward vector
                    // weighted by its absolute power; for example, 0.5 and -1 aim along 0.5 times
                    // right minus forward.
                    Vector3 horizontalDirection = Vector3.zero;
                    Vector3 verticalDirection = Vector3.zero;

                    if (horizontalPower > 0.1f)
                    {
                        horizontalDirection = Camera.main.transform.right;
                    }

                    else if (horizontalPower < -0.1f)
                    {
                        horizontalDirection = -Camera.main.transform.right;
                    }

                    if (verticalPower > 0.1f)
                    {
                        verticalDirection = Camera.main.transform.forward;
                    }

                    else if (verticalPower < -0.1f)
                    {
                        verticalDirection = -Camera.main.transform.forward;
                    }

                    Quaternion quaternion = Quaternion.LookRotation((Mathf.Abs(horizontalPower) * horizontalDirection + Mathf.Abs(verticalPower) * verticalDirection).normalized);

                    // The x and z parts are zeroed so the camera's pitch doesn't tilt the body and
                    // only the turn about the vertical axis remains.
                    quaternion = new Quaternion(0f, quaternion.y, 0f, quaternion.w);
                    transform.rotation = quaternion;
                }
            }

            // 落下位置の修正
            if (transform.position.y < -1.0f)
            {
                // Falling below y = -1 moves the character to y = 0, not to -1; for example, y =
                // -1.5 becomes 0.
                transform.position -= Vector3.up * transform.position.y;
            }

            // フィールド端判定
            if (transform.position.magnitude > 30.0f)
            {
                // Beyond 30 units from the world origin, the character is pushed back toward it at
                // 10 units per second, about 0.17 units a frame at 60 fps.
                transform.position -= transform.position.normalized * 10.0f * Time.deltaTime;
            }

            // Saved last so that checkCritical on the next frame can tell a new state from a
            // continuing one.
            AnimatorPrevState = AnimatorCurrentState;
        }

        // クリティカルの場合画面シェイク
        if (IsCritical)
        {
            // The flag is sent to GameMgr every frame, so the critical effect lasts as long as
            // IsCritical stays set, usually until atackEnd or cancelAtack.
            GameMgr.setCritical();
        }

        else
        {
            GameMgr.unsetCritical();
        }

        // 速度が小さいか、ダメージから時間が経ったらルートモーションを戻す
        if (rigidbody.velocity.magnitude < 1.0f || ApplyDamageTime + 1 < CurrentTime)
        {
            // applyDamage turns root motion off. It comes back here once speed is below 1 or more
            // than a second has passed, and Arrive is reasserted if the character is still alive.
            PlayerAnimator.applyRootMotion = true;

            // 通常状態に戻す
            if (IsArrive())
            {
                PlayerAnimator.SetBool("Arrive", true);
            }
        }

        // 生存中はMPを回復する
        if (IsArrive())
        {
            // MP refills at MPGlowRate per second, capped at BaseMP; with the default rate of 1, a
            // spent 30 takes 30 seconds to return.
            MP = Mathf.Min(BaseMP, MP + MPGlowRate * Time.deltaTime);
        }

        // 上方向への速度を打ち消す
        if (rigidbody.velocity.y > 0.0f)
        {
            // Upward velocity is removed every frame so physics pushes can't lift the character;
            // downward velocity is kept.
            rigidbody.velocity -= Vector3.up * rigidbody.velocity.y;
        }

        // Recorded at the very end so pause can return to the last fully processed position.
        PrevPosition = transform.position;
    }

    /// <summary>
    /// リザルト処理
    /// </summary>
    public void result()
    {
        // Results handle only damage, death and game-over animations, with no input or movement.
        if (PlayerAnimator)
        {
            AnimatorStateInfo currentBaseState = PlayerAnimator.GetCurrentAnimatorStateInfo(0);

            // Arrive follows HP on every results frame, so a late hit can still switch the
            // Animator to death.
            if (IsArrive())
            {
                PlayerAnimator.SetBool("Arrive", true);
            }

            else
            {
                PlayerAnimator.SetBool("Arrive", false);
            }

            if (currentBaseState.IsName("Damage"))
            {
                AnimatorCurrentState = "Damage";
                PlayerAnimator.SetBool("Damage", false);
                PlayerAnimator.SetBool("IsInDamage", true);
                cancelAtack();
            }

            else if (currentBaseState.IsName("Death"))
            {
                AnimatorCurrentState = "Death";
                PlayerAnimator.SetBool("IsInDeath", true);
                cancelAtack();
            }

            else if (currentBaseState.IsName("GameOver"))
            {
                AnimatorCurrentState = "GameOver";
            }

            AnimatorPrevState = AnimatorCurrentState;
        }
    }

    // ボタンから攻撃通知用
    public void atackButtonStart()
    {
        // Called by on-screen controls; the flag is read by MainGame on every frame until
        // atackButtonEnd clears it.
        IsButtonAtack = true;
    }

    public void atackButtonEnd()
    {
        IsButtonAtack = false;
    }

    // ボタンから防御通知用
    public void defenceStart()
    {
        // Held defence from the UI lasts until defenceEnd; MainGame checks it next to Button02.
        IsButtonDefence = true;
    }

    public void defenceEnd()
    {
        IsButtonDefence = false;
    }

    /// <summary>
    /// 必殺技の押下通知用
    /// </summary>
    public void specialAtack()
    {
        // Only latches the request; see IsTriggerSpecialAtack for when it is used or dropped.
        IsTriggerSpecialAtack = true;
    }

    /// <summary>
    /// タッチ操作の最初の位置
    /// </summary>
    /// <returns>最初の位置</returns>
    public Vector2 getPositionTouchStart()
    {
        return PositionTouchStart;
    }

    /// <summary>
    /// タッチ操作の移動中位置
    /// </summary>
    /// <returns>移動中位置</returns>
    public Vector2 getPositionTouch()
    {
        return PositionTouch;
    }

    /// <summary>
    /// 一番近い敵(AI制御キャラも含む)を戻り値として返す
    /// </summary>
    /// <returns>近くにいる敵</returns>
    public GameObject getNearAtackTarget()
    {
        GameObject nearTarget = null;
        float nearLength = float.PositiveInfinity;
 
        GameObject[] targets;
        // A character tagged Player searches Enemy objects. Any other tag searches Player and
        // Friend objects, and the players come first in the combined array.
        if (gameObject.tag.CompareTo("Player") == 0)
        {
            targets = GameObject.FindGameObjectsWithTag("Enemy");
        }

        else
        {
            GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
            GameObject[] friends = GameObject.FindGameObjectsWithTag("Friend");
            targets = new GameObject[players.Length + friends.Length];
            players.CopyTo(targets, 0);
            friends.CopyTo(targets, players.Length);
        }

        foreach (GameObject target in targets)
        {
            // 到着してない場合、計算しない（登場中を避ける）
            if (!target.GetComponent<NPCController>().IsArrive())
            {
                // Each candidate's NPCController is asked whether it has arrived, and candidates
                // that haven't arrived are never chosen.
                continue;
            }

            // プレイヤから見たターゲットまでの距離
            float targetLength = Vector3.Distance(gameObject.transform.position, target.transform.position);
            // The strict less-than keeps the first of two equally distant candidates. With no
            // candidates the result stays null.
            if (targetLength < nearLength)
            {
                nearTarget = target;
                nearLength = targetLength;
            }
        }

        return nearTarget;
    }

    // 生存しているかのフラグ
    public bool IsArrive()
    {
        // Alive means HP above zero; applyDamage keeps a surviving HP at 1 or more.
        return HP > 0;
    }

    // ターゲットの方向を向く
    public void lookAtTarget(GameObject target)
    {
        // LookAt can tilt toward a target that is higher or lower. Rebuilding the rotation from
        // only y and w keeps just the turn about the vertical axis.
        transform.LookAt(target.transform.position);
        transform.rotation = new Quaternion(0, gameObject.transform.rotation.y, 0, gameObject.transform.rotation.w);
    }

    // 攻撃時のクリティカル判定
    public void checkCritical()
    {
        // Rolls only on the first frame of a new animator state; later frames in the same state
        // keep the earlier result.
        if (AnimatorPrevState.CompareTo(AnimatorCurrentState) == 0)
        {
            return;
        }

        // With the default CriticalRate of 0.03, a roll from 0 to 100 is compared against 3, so
        // about 3 in 100 stages are critical.
        if (Random.Range(0.0f, 100.0f) < CriticalRate * 100.0f)
        {
            IsCritical = true;
        }

        else
        {
            IsCritical = false;
        }
    }

    // 攻撃時のターゲットに近づく処理
    public void jumpToTarget()
    {
        // 連なれたターゲットの間に入ると動きが止まるので予防
        if (Vector3.Distance(gameObject.transform.position, AtackTarget.transform.position) > AtackZoneSize / 2)
        {
            // Closes in only while farther than half of AtackZoneSize, which is 1.5 by default. It
            // moves JumpSpeed units per second straight at the target, about 0.17 units a frame at
            // 10 units per second and 60 fps.
            Vector3 normal = (transform.position - AtackTarget.transform.position).normalized;
            transform.position -= normal * JumpSpeed * Time.deltaTime;
        }
    }

    // 攻撃当たった場合の処理
    public void hitAtack(GameObject target)
    {
        // Objects without NPCController are ignored before the chain is counted.
        NPCController npc = target.GetComponent<NPCController>();

        if (npc == null)
        {
            return;
        }

        // チェイン数の計算
        GameMgr.setChain();

        // 攻撃力の設定
        float damage = 0.0f;
        // Base damage is 0.8 to 1.2 times AtackPower, or AtackPowerSpecial during a special
        // attack.
        if (!IsSpecialAtack)
        {
            damage = Random.Range(0.8f, 1.2f) * AtackPower;
        }

        else
        {
            damage = Random.Range(0.8f, 1.2f) * AtackPowerSpecial;
        }

        // クリティカル判定
        if (IsCritical)
        {
            // A critical multiplies damage by 10 before the chain bonus is applied.
            damage *= 10;
        }

        // 攻撃数を連続等各段階によって攻撃力を上げる
        if (GameMgr.getChainCount() < 1)
        {
            // The chain count is read after setChain has run for this hit. Under 1 gives x1, under
            // 10 gives x1.03, under 30 x1.05, under 100 x1.1, and higher counts x1.2; for example,
            // a critical roll of 1.0 at chain 15 gives 10.5.
            damage *= 1;
        }


        else if (GameMgr.getChainCount() < 10)
        {
            damage *= 1.03f;
        }

        else if (GameMgr.getChainCount() < 30)
        {
            damage *= 1.05f;
        }

        else if (GameMgr.getChainCount() < 100)
        {
            damage *= 1.1f;
        }

        else
        {
            damage *= 1.2f;
        }

        // ダメージの適用
        int atackType = PlayerAnimator.GetInteger("AtackType");
        // AtackType 1 or 2 picks CouldDefence[0] or [1], so the array needs two entries. Score
        // then adds damage times one plus the returned value over the NPC's base HP; for example,
        // damage 10, returned 25 and base 100 add 12.5.
        float hitDamage = npc.applyDamage(damage, IsCritical, CouldDefence[atackType - 1]);
        // スコアの加算
        Score += damage * (1 + (hitDamage / npc.getBaseHP()));

        // 攻撃の目標がない場合は設定する
        if (AtackTarget == null)
        {
            // A hit with no current target adopts the hit object, so later combo stages can face
            // it and close in.
            AtackTarget = target;
        }

        // プレーヤが攻撃を食らったかどうか
        if (DamageCount == 0)
        {
            // Any hit landed before this character has taken an unguarded hit counts.
            IsFirstAttack = true;
        }

        // 効果音再生
        audio.PlayOneShot(SoundDamage);
    }

    // ダメージの処理
    public void applyDamage(float damage, bool isCritical, bool couldDefence = true)
    {
        // A special attack makes the character take no damage at all, with no animation or
        // counters touched.
        if (IsSpecialAtack)
        {
            return;
        }

        // 防げてなければダメージ
        if (!PlayerAnimator.GetBool("IsInDefence") || isCritical || couldDefence == false)
        {
            // ダメージ方別を再生
            PlayerAnimator.SetBool("Damage", true);

            // バイブレーション
            GameMgr.vibrate();

            // 連続攻撃終了
            GameMgr.unsetChain();

            // ダメージを受けた回数を増やす
            DamageCount++;
        }

        else
        {
            // A guarded hit keeps a tenth of the damage and doesn't break the chain or raise
            // DamageCount. Criticals and hits passed with couldDefence false go through the guard.
            damage *= 0.1f;
        }

        HP = Mathf.Max(0, HP - damage);

        // HP can't go below 0, and a surviving value below 1 is raised to 1; for example, HP 5
        // taking 4.6 ends at 1, not 0.4.
        if (HP > 0 && HP < 1)
        {
            HP = 1;
        }

        // 外部連携（アニメーションを操作する場合のRootMotionを操る)
        PlayerAnimator.applyRootMotion = false;

        // 生存状態を反映する
        if (IsArrive())
        {
            PlayerAnimator.SetBool("Arrive", true);
        }

        else
        {
            PlayerAnimator.SetBool("Arrive", false);
        }

        // MainGame compares this timestamp with CurrentTime to restore root motion after one
        // second.
        ApplyDamageTime = CurrentTime;
    }

    // animation の Sound関数より
    public void playAtackSound(int index)
    {

        // Indexes 1 to 10 map to the ten flags, and any other value does nothing.
        switch (index)
        {

            case 1:
                // 1が実行されて以下の場合は実行
                if (!IsPlaysoundAtack01)
                {
                    // 効果音の再生
                    audio.PlayOneShot(SoundAtack);
                    // 実行終了
                    IsPlaysoundAtack01 = true;
                }
                break;

            case 2:
                // 2が実行されて以下の場合は実行
                if (!IsPlaysoundAtack02)
                {
                    // 効果音の再生
                    audio.PlayOneShot(SoundAtack);
                    // 実行終了
                    IsPlaysoundAtack02 = true;
                }
                break;

            case 3:
                // 3が実行されて以下の場合は実行
                if (!IsPlaysoundAtack03)
                {
                    // 効果音の再生
                    audio.PlayOneShot(SoundAtack);
                    // 実行終了
                    IsPlaysoundAtack03 = true;
                }
                break;

            case 4:
                // 4が実行されて以下の場合は実行
                if (!IsPlaysoundAtack04)
                {
                    // 効果音の再生
                    audio.PlayOneShot(SoundAtack);
                    // 実行終了
                    IsPlaysoundAtack04 = true;
                }
                break;

            case 5:
                // 5が実行されて以下の場合は実行
                if (!IsPlaysoundAtack05)
                {
                    // 効果音の再生
                    audio.PlayOneShot(SoundAtack);
                    // 実行終了
                    IsPlaysoundAtack05 = true;
                }
                break;

            case 6:
                // 6が実行されて以下の場合は実行
                if (!IsPlaysoundAtack06)
                {
                    // 効果音の再生
                    audio.PlayOneShot(SoundAtack);
                    // 実行終了
                    IsPlaysoundAtack06 = true;
                }
                break;

            case 7:
                // 7が実行されて以下の場合は実行
                if (!IsPlaysoundAtack07)
                {
                    // 効果音の再生
                    audio.PlayOneShot(SoundAtack);
                    // 実行終了
                    IsPlaysoundAtack07 = true;
                }
                break;

            case 8:
                // 8が実行されて以下の場合は実行
                if (!IsPlaysoundAtack08)
                {
                    // 効果音の再生
                    audio.PlayOneShot(SoundAtack);
                    // 実行終了
                    IsPlaysoundAtack08 = true;
                }
                break;

            case 9:
                // 9が実行されて以下の場合は実行
                if (!IsPlaysoundAtack09)
                {
                    // 効果音の再生
                    audio.PlayOneShot(SoundAtack);
                    // 実行終了
                    IsPlaysoundAtack09 = true;
                }
                break;

            case 10:
                // 10が実行されて以下の場合は実行
                if (!IsPlaysoundAtack10)
                {
                    // 効果音の再生
                    audio.PlayOneShot(SoundAtack);
                    // 実行終了
                    IsPlaysoundAtack10 = true;
                }
                break;

            default:
                break;
        }
    }

    // アニメーション終了時に初期化される処理
    public void initSoundAtack()
    {
        // Called on every Idle frame by MainGame, so a combo's sounds can only repeat after
        // returning to Idle.
        IsPlaysoundAtack01 = false;
        IsPlaysoundAtack02 = false;
        IsPlaysoundAtack03 = false;
        IsPlaysoundAtack04 = false;
        IsPlaysoundAtack05 = false;
        IsPlaysoundAtack06 = false;
        IsPlaysoundAtack07 = false;
        IsPlaysoundAtack08 = false;
        IsPlaysoundAtack09 = false;
        IsPlaysoundAtack10 = false;
    }
    
    /// <summary>
    /// 現在のアニメーション状態を返す
    /// </summary>
    /// <returns>現在のアニメーション状態</returns>
    public string getAnimatorState()
    {
        // Null until MainGame records its first state; the shop path never sets it.
        return AnimatorCurrentState;
    }

    /// <summary>
    /// 前回のアニメーション状態を返す
    /// </summary>
    /// <returns>前回のアニメーション状態</returns>
    public string getAnimatorPrevState()
    {
        return AnimatorPrevState;
    }

    /// <summary>
    /// ターゲットを戻す
    /// </summary>
    /// <returns>GameObjectデータ</returns>
    public GameObject getTarget()
    {
        // Null after cancelAtack or when no target was found.
        return AtackTarget;
    }

    /// <summary>
    /// フレーム内に攻撃した場合のフラグ
    /// </summary>
    /// <returns>IsInAtackOnThisFrame</returns>
    public bool isInAtackOnThisFrame()
    {
        return IsInAtackOnThisFrame;
    }

    /// <summary>
    /// 攻撃キャンセル
    /// </summary>
    public void cancelAtack()
    {
        // エフェクトを消す
        atackEnd();

        // カメラを通常状態に戻す
        Camera.main.GetComponent<GameCameraController>().setCameraDefault();

        // クリティカル状態を解除する
        IsCritical = false;

        // 必殺技の状態を元に戻す
        IsTriggerSpecialAtack = false;

        // 攻撃対象を解除する
        AtackTarget = null;
    }

    /// <summary>
    /// HPゲージを上げる
    /// </summary>
    /// <param name="hp">回復量</param>
    public void addHP(float hp)
    {
        // Capped at the BaseHP captured in Start.
        HP = Mathf.Min(BaseHP, HP + hp);
    }

    /// <summary>
    /// MPゲージを上げる
    /// </summary>
    /// <param name="mp">回復量</param>
    public void addMP(float mp)
    {
        MP = Mathf.Min(BaseMP, MP + mp);
    }

    // アイテムを回収する処理
    private void OnCollisionEnter(Collision collision)
    {
        // Touching an object tagged Item hands collection over to its Item component.
        if (collision.gameObject.tag.CompareTo("Item") == 0)
        {
            collision.gameObject.GetComponent<Item>().getItem();
        }
    }

    // 攻撃開始時の処理（武器の当たり判定とトレイルを有効にする）
    public void atackStart(int trailNo = 0)
    {
        // AtackType 1 or 2 picks UseWeapon[0] or [1] as an index into Weapons. The SubWeapon entry
        // is enabled too when that slot is not null.
        int TempAtackType = PlayerAnimator.GetInteger("AtackType");
        Weapons[UseWeapon[TempAtackType - 1]].collider.enabled = true;
        if (Weapons[SubWeapon] != null)
        {
            Weapons[SubWeapon].collider.enabled = true;
        }

        // A trail starts only when its time is 0, so a trail already running is not restarted.
        if (Trails[trailNo] != null)
        {
            WeaponTrail effect = Trails[trailNo];
            if (effect != null && effect.time == 0)
            {
                effect.StartTrail(0.4f, 0.4f);
            }
        }
    }

    // 攻撃終了時の処理（武器の当たり判定とトレイルを無効にする）
    public void atackEnd(int trailNo = -1)
    {
        // Disables every weapon collider, then clears all trails except the one at index trailNo.
        foreach (Weapon w in Weapons)
        {
            w.collider.enabled = false;
        }

        int count = 0;
        foreach (WeaponTrail tr in Trails)
        {
            // The post-increment compares the index before advancing; with the default of -1
            // nothing matches, so every non-null trail is cleared.
            if (count++ == trailNo || tr == null)
            {
                continue;
            }

            tr.ClearTrail();
        }

        IsCritical = false;
    }

    // 主にコリナの必殺技で使用
    public void atackStartSp(int trailNo = 1)
    {
        // Same steps as atackStart, but it defaults to trail 1 and plays the attack sound every
        // time, without the per-stage flags.
        int TempAtackType = PlayerAnimator.GetInteger("AtackType");
        Weapons[UseWeapon[TempAtackType - 1]].collider.enabled = true;
        if (Weapons[SubWeapon] != null)
        {
            Weapons[SubWeapon].collider.enabled = true;
        }

        if (Trails[trailNo] != null)
        {
            WeaponTrail Effect = Trails[trailNo];
            if (Effect != null && Effect.time == 0)
            {
                Effect.StartTrail(0.4f, 0.4f);
            }
        }

        // 攻撃音を鳴らす
        audio.PlayOneShot(SoundAtack);
    }

    // 主にコリナの必殺技で使用
    public void atackEndSp(int trailNo = -1)
    {
        // Same steps as atackEnd, including clearing the critical flag.
        foreach (Weapon w in Weapons)
        {
            w.collider.enabled = false;
        }

        int count = 0;
        foreach (WeaponTrail tr in Trails)
        {
            if (count++ == trailNo || tr == null)
            {
                continue;
            }

            tr.ClearTrail();
        }

        IsCritical = false;
    }

    /// <summary>
    /// 基本HPを取得する
    /// </summary>
    /// <returns>基本HP</returns>
    public float getBaseHP()
    {
        return BaseHP;
    }

    /// <summary>
    /// 基本MPを取得する
    /// </summary>
    /// <returns>基本MP</returns>
    public float getBaseMP()
    {
        return BaseMP;
    }

    /// <summary>
    /// ゲームを中断する
    /// </summary>
    public void pause()
    {
        // pause and unpause must alternate; a second pause would store PAUSE as the state to
        // return to. The character also snaps back to the last MainGame position.
        PauseState = State;
        State = STATE.PAUSE;
        Velocity = rigidbody.velocity;
        AngularVelocity = rigidbody.angularVelocity;
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
        AnimatorSpeed = PlayerAnimator.speed;
        PlayerAnimator.speed = 0;
        transform.position = PrevPosition;
    }

    /// <summary>
    /// ゲームを再開する
    /// </summary>
    public void unpause()
    {
        // Gravity and a non-kinematic body are switched back on whatever they were before pause.
        State = PauseState;
        rigidbody.isKinematic = false;
        rigidbody.velocity = Velocity;
        rigidbody.angularVelocity = AngularVelocity;
        rigidbody.useGravity = true;
        PlayerAnimator.speed = AnimatorSpeed;
    }

    /// <summary>
    /// AtackTypeを取得する
    /// </summary>
    /// <returns>AtackTypeの数値</returns>
    public int getAtackType()
    {
        return PlayerAnimator.GetInteger("AtackType");
    }

    /// <summary>
    /// リザルト表示で表示するスコアを計算して返す
    /// </summary>
    /// <returns>スコア</returns>
    public int culcFinalScore()
    {
        float score = Score;

        //ダメージを受けた回数に応じてスコアを落とす
        for (int i = 0; i < DamageCount; ++i)
        {
            // Each hit taken cuts the score by a compounding 10 percent. For example, 1000 with 3
            // hits gives about 729, and the int cast truncates the fraction.
            score *= 0.9f;
        }

        return (int)(score);
    }

    /// <summary>
    /// ダメージをくらった回数を返す
    /// </summary>
    /// <returns>ダメージをくらった回数</returns>
    public int getDamageCount()
    {
        return DamageCount;
    }

    /// <summary>
    /// ガードした回数を返す
    /// </summary>
    /// <returns>ガードした回数</returns>
    public int getGurdCount()
    {
        return GurdCount;
    }

    /// <summary>
    /// 先制攻撃したかどうかを返す
    /// </summary>
    /// <returns>先制攻撃判定</returns>
    public bool isFirstAttack()
    {
        return IsFirstAttack;
    }

    /// <summary>
    /// 必殺技かどうかを返す
    /// </summary>
    /// <returns>必殺技判定</returns>
    public bool isSpecialAtack()
    {
        // Reads AtackType from the Animator, not the IsSpecialAtack field, so it stays true after
        // a special ends until the next normal attack sets type 1.
        return PlayerAnimator.GetInteger("AtackType") == 2;
    }

    /// <summary>
    /// 攻撃ボタンを押したかどうかを返す
    /// </summary>
    /// <returns>攻撃ボタンのチェック・タッチ判定</returns>
    public bool isInputAtackButton()
    {
        // Polled directly, so it reflects this frame's button or UI flag and not any earlier
        // press.
        return Input.GetButton("Button01") || IsButtonAtack;
    }
}
