/*
 * Drives a side-scrolling player character: each frame Update applies gravity and horizontal
 * velocity through a CharacterController, keeps z at zero, reads virtual-axis and keyboard input,
 * then runs timers for the health display, melee, grenades, reloading, move slowdown,
 * damage-over-time debuffs and support missiles. The equipped weapon is chosen by gunAction and
 * gunIndex, which pick one child of gun_action, and bMaker caches that child's BulletMaker;
 * changeGunID, setBulletDir and setFire refresh that cache. Health changes go through setHit, or
 * through setHit_100 as a percentage, which handles invulnerability, tutorial floors, clamping,
 * death and debuff registration. Start must run first because it records the collider sizes and
 * loads HP, attack values and knife buffs from game data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class player : MonoBehaviour
{
    /// <summary>
    /// Each constant is an index into allEff and is passed to setOpenEff, so the inspector order of
    /// allEff must match these values.
    /// </summary>
    public const int EFF0_ADDHPBox = 0;
    public const int EFF1_HeroHit = 1;
    public const int EFF2_Jump1 = 2;
    public const int EFF1_HeroHit_Near = 3;
    public const int EFF4_passDoor = 4;
    public const int EFF5_AddHP = 5;
    public const int EFF6_AddBullet = 6;
    public const int EFF7_allBox = 7;
    public const int EFF8_addAtk = 8;
    public const int EFF9_addHp = 9;

    /// <summary>
    /// Half-width in degrees of the lock-on cone that getEnemy uses when facing right; the
    /// left-facing cone is the fixed range 135 to 225.
    /// </summary>
    const float LockRangeAngle = 45;
    /// <summary>
    /// setMove takes a parameter with the same name that hides this field, so setMove works from
    /// its argument, which defaults to 5.
    /// </summary>
    float moveSpeedMax = 5;
    /// <summary>
    /// Update sets velocity.x to moveSpeed times moveState, so the BulletCode direction constant
    /// sets the sign. moveSpeedSplit scales speed inside setMove: 5 * 0.5 gives 2.5 when an enemy
    /// is close.
    /// </summary>
    float moveSpeed, moveSpeedSplit = 1;
    /// <summary>
    /// While crouching, Update multiplies moveSpeed by this factor after the input-driven setMove
    /// call in the same frame: 5 * 1 * 0.5 gives 2.5.
    /// </summary>
    float crouchSpeed = 0.5f;
    [HideInInspector]
    public int moveState = BulletCode.DIR_RIGHT;
    [HideInInspector]
    public int saveMoveState;

    /// <summary>
    /// playerCentre and moveSplitBox define the box that upData_moveSplit tests enemies against;
    /// OnDrawGizmos draws the same box.
    /// </summary>
    public Transform playerCentre;
    public Vector3 moveSplitBox;
    /// <summary>
    /// Countdown that limits the enemy-proximity scan to one pass every 0.1 seconds.
    /// </summary>
    float time_moveSplitRefresh = 0;
    bool isCrouch;


    private int Hp;
    private int HpMax;
    private bool isDead;
    /// <summary>
    /// isGod blocks all HP changes in setHit while time_god counts down in upData_other.
    /// </summary>
    bool isGod;
    float time_god;

    /// <summary>
    /// Melee damage, set in initKnifeBuff and possibly replaced by ChangeKnife.
    /// </summary>
    int knifeATK;
    [HideInInspector]
    public int bombATK;
    [HideInInspector]
    public int petAddATK_100;

    /// <summary>
    /// Amount of HP one health pack restores, computed in initData from HpMax.
    /// </summary>
    private int hpBoxAddhp;
    private int currentGunID;
    /// <summary>
    /// Built by initKnifeBuff in the same order as BulletData.knifeBuff[knifeID].gunBuff;
    /// getKnifeList reads both lists with the same index.
    /// </summary>
    private List<BulletBuff> knifeBuff = new List<BulletBuff>();

    /// <summary>
    /// Firing state that setReloadOver and setStopKnife restore after a reload or a melee swing.
    /// </summary>
    [HideInInspector]
    public bool saveFire;
    [HideInInspector]
    public bool isFire;
    Transform mTransform;

    public GameObject[] petPoint;
    public CharacterController controller;
    /// <summary>
    /// isjump marks the first jump and isjump2 the second. Update clears both when the controller
    /// lands.
    /// </summary>
    [HideInInspector]
    public bool isjump;
    [HideInInspector]
    public bool isjump2;
    public GameObject[] allEff;
    /// <summary>
    /// allKnifeEff and allKnifeObj are indexed by knifeID, so each needs one entry per knife.
    /// </summary>
    public GameObject[] allKnifeEff;
    int knifeID;
    public GameObject[] allKnifeObj;

    public Throw_Grenades throwGrenades;
    public Canvas canvas;
    public Image reload;

    public Animator animator;
    /// <summary>
    /// runtimeAnimator is indexed by gunAction, so each entry in gun_action needs a matching
    /// animator controller at the same index.
    /// </summary>
    public RuntimeAnimatorController[] runtimeAnimator;
    public GunAction4Index[] gun_action;

    /// <summary>
    /// getEnemy moves this transform to the gun's fire point and measures angles and distances from
    /// there.
    /// </summary>
    public Transform playerAxisObj;
    Vector2 velocity = Vector2.zero;
    Vector3 tempMove = Vector3.zero;
    [HideInInspector]
    public float playerParachuteTime = 1;

    /// <summary>
    /// time_missile is the remaining barrage time. count_missile counts frames, and every tenth
    /// frame spawns a missile: at 60 frames per second, 2.5 seconds is about 150 frames, or about
    /// 15 missiles.
    /// </summary>
    float time_missile, timeMax_missile = 2.5f;
    int count_missile;
    float addAtk_liaoji;

    bool isReload;
    /// <summary>
    /// time_Reload counts down from timeMax_Reload; gunID_Reload records which gun gets the refill
    /// when it reaches zero.
    /// </summary>
    float time_Reload, timeMax_Reload;
    int gunID_Reload;
    [HideInInspector]
    public Transform newLifePoint;
    public SkinnedMeshRenderer skinMR;
    public Texture playerTexture, playerFireTexture;
    /// <summary>
    /// countHighlight counts the upData_other calls left before the normal texture returns.
    /// </summary>
    bool isHighlight; int countHighlight;
    public ParticleSystem p3jumpEff;

    /// <summary>
    /// Countdown between low-HP warnings; upData_CurrentHp_100 shortens the interval as HP drops.
    /// </summary>
    float time_hpWarning;
    public bool isMove;

    #region 滑步
    public CharacterController capsule;
    public BoxCollider box;
    /// <summary>
    /// Standing collider sizes recorded in Start, and the crouch sizes SetCrouchCollider switches
    /// to.
    /// </summary>
    Vector3 capsuleCenter; float capsuleHeight; Vector3 boxCenter, boxSize;
    Vector3 newCapsuleCenter; float newCapsuleHeight; Vector3 newBoxCenter; Vector3 newBoxSize;
    #endregion

    #region 上下平台
    /// <summary>
    /// lockV3 is reused each frame to write the position back with z set to zero; screenPos is the
    /// player's screen position in boss zones.
    /// </summary>
    Vector3 screenPos; Vector3 lockV3;
    public Collider collider;
    bool canJumpDown;
    bool isJumpDown;
    /// <summary>
    /// Parent colliders of the drop-through platforms the player is standing in; setJump ignores
    /// collisions with every one of them to fall through.
    /// </summary>
    List<Collider> downCollider = new List<Collider>();
    #endregion

    private Vector3 gunFirePosition;
    float angle;
    float enemyDistance;
    GameObject lockedEnemy;
    /// <summary>
    /// gunListIndex is the position in GameRunSetting.getGunIDs() used by changeGun; gunAction and
    /// gunIndex pick gun_action[gunAction].allGun[gunIndex].
    /// </summary>
    int gunListIndex;
    int gunAction;
    int gunIndex;
    BulletMaker bMaker;

    /// <summary>
    /// Applies the shorter crouch shape to both the CharacterController and the BoxCollider.
    /// </summary>
    void SetCrouchCollider()
    {
        capsule.center = newCapsuleCenter;
        capsule.height = newCapsuleHeight;
        box.center = newBoxCenter;
        box.size = newBoxSize;
    }
    /// <summary>
    /// Restores the sizes captured in Start, so Start must run before this is called.
    /// </summary>
    void SetNormalCollider()
    {
        capsule.center = capsuleCenter;
        capsule.height = capsuleHeight;
        box.center = boxCenter;
        box.size = boxSize;
    }

    /// <summary>
    /// Order matters here. Collider sizes are captured before any crouch can change them, and
    /// initData sets HP before anything can apply damage. changeGunID_Item runs at once with the
    /// first configured gun, while changeGunInit runs 0.1 seconds later through Invoke.
    /// </summary>
    void Start()
    {
        capsuleCenter = capsule.center; capsuleHeight = capsule.height; boxCenter = box.center; boxSize = box.size;
        newCapsuleCenter = new Vector3(0.01f, 0.65f, 0.12f); newCapsuleHeight = 1.31f; newBoxCenter = new Vector3(0, 0.65f, 0); newBoxSize = new Vector3(1f, 1.31f, 1);

        mTransform = transform;
        animator.SetFloat("speed", 0);
        initData();
        setBulletDir(moveState);
        Invoke("changeGunInit", 0.1f);
        animator.SetFloat("angle", 0);
        animator.SetBool("isGround", true);
        playerParachuteTime = 1;
        animator.SetTrigger("onstage");
        setETCInPut(true);
        changeGunID_Item(GameRunSetting.getGunIDs()[0]);
        ChangeKnife(GameRunSetting.getKnifeID());
    }
    IEnumerator waitOneSecond()
    {
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// HP comes from the selected skin's data at the player's level. In the scenes Level003 and
    /// Level005, HP and HpMax are both set to 999999.
    /// </summary>
    void initData()
    {
        isDead = false;
        PifuData pifuData = GameData.pifuData[GameRunSetting.getPlayerID()];
        Hp = pifuData.getHP(GameRunSetting.getPlayerLv());
        Debug.Log("Hp="+Hp);
        HpMax = Hp;
        if (SceneManager.GetActiveScene().name == "Level003"|| SceneManager.GetActiveScene().name == "Level005")
        {
            Hp = 999999;
            HpMax =Hp;
        }
        bombATK = pifuData.getBombAtk(GameRunSetting.getPlayerLv());
        petAddATK_100 = pifuData.getPetAddAtk_100(GameRunSetting.getPlayerLv());
        // Integer arithmetic: with HpMax 500 and a bonus of 10, a health pack restores 500 * 50 /
        // 100 = 250 HP. Fractions are dropped.
        hpBoxAddhp = HpMax * (40 + pifuData.getHpBoxAddHp_100(GameRunSetting.getPlayerLv())) / 100;
        initKnifeBuff(pifuData);
    }

    /// <summary>
    /// Clears and rebuilds knifeBuff from the current knife's data, then computes melee damage.
    /// </summary>
    void initKnifeBuff(PifuData pifuData)
    {
        knifeBuff.Clear();
        knifeID = GameRunSetting.getKnifeID();
        for (int i = 0; i < BulletData.knifeBuff[knifeID].gunBuff.Count; i++)
        {
            knifeBuff.Add(BulletData.knifeBuff[knifeID].gunBuff[i].bBuff);
            Debug.Log("knifeBuff   knifeBuff    =" + i + "   buff==" + knifeBuff[i].type);
        }
        int knifeATKc = GameData.jinzhanData[knifeID].getAtk(GameRunSetting.getKnifeLv());
        // With a base attack of 100 and a skin bonus of 20, knifeATK is 100 * 120 / 100 = 120.
        // Integer division drops fractions.
        knifeATK = knifeATKc * (100 + pifuData.getKnifeAddAtk_100(GameRunSetting.getPlayerLv())) / 100;

        if (GameRunSetting.getGameBuff().type == 2)
        {//buff刀
            // A game buff of type 2 adds a percentage of the base attack, not of the
            // already-boosted value: base 100 with value 30 adds 30.
            knifeATK += knifeATKc * GameRunSetting.getGameBuff().value / 100;
        }
        if (GameData.guideProgress < 107 )
        {//初始攻击力
            // Below guide progress 107, melee damage is replaced with 99999 regardless of the
            // values computed above.
            knifeATK = 99999;
        }
        
        Debug.Log("knifeBuff   knifeATK    =" + knifeATK + "   knifeID==" + knifeID);
    }


    #region 上下平台
    /// <summary>
    /// Entering a OneWayUp trigger turns off collision with the platform's parent collider so the
    /// player can pass up through it. The platform is also dropped from the drop-through list.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("OneWayUp")){
            Physics.IgnoreCollision(collider, col.transform.parent.GetComponent<Collider>(), true);
            if (downCollider.Contains(col.transform.parent.GetComponent<Collider>()))
            {
                downCollider.Remove(col.transform.parent.GetComponent<Collider>());
            }
        }
        if (col.tag == "OneWayDown")
        {//向下平台放弃忽略碰撞
            
            // Standing on a OneWayDown trigger allows dropping through. The parent collider is
            // added only once even if the trigger fires again.
            canJumpDown = true;
            if (!downCollider.Contains(col.transform.parent.GetComponent<Collider>()))
            {
                downCollider.Add(col.transform.parent.GetComponent<Collider>());
            }
        }

    }
    /// <summary>
    /// Leaving a OneWayUp trigger turns collision with that platform back on; leaving a OneWayDown
    /// trigger clears the drop flag and removes that platform from the list.
    /// </summary>
    private void OnTriggerExit(Collider col)
    {
        if (col.tag == "OneWayUp")
        {
            Physics.IgnoreCollision(collider, col.transform.parent.GetComponent<Collider>(), false);
        }
        else if (col.tag == "OneWayDown")
        {//离开下平台取消向下跳
            canJumpDown = false;
            if (downCollider.Contains(col.transform.parent.GetComponent<Collider>()))
            {
                downCollider.Remove(col.transform.parent.GetComponent<Collider>());
            }
        }

    }
    #endregion
    /// <summary>
    /// getEnemy resets lockDistance to 7 on each call, so the 5.5 here only holds until the first
    /// lock check. Targets closer than lockDistanceMin are never locked.
    /// </summary>
    float lockDistance = 5.5f; float lockDistanceMin = 2;
    bool isFirstShowGuide = true;
    /// <summary>
    /// Starts below zero so the input gate in Update, which needs time_playWait &lt;= 0, is open
    /// from the first frame. setPlayKnife sets it to 0.75.
    /// </summary>
    float time_playWait = -0.1f;
    /// <summary>
    /// Nothing runs while paused or during the opening parachute time, including the timers at the
    /// end.
    /// </summary>
    private void Update()
    {
        if (LevelControl.isPause)
        {
            return;
        }
        if (playerParachuteTime > 0)
        {
            playerParachuteTime -= FrameworkInit.dTime;
            return;
        }

        // Gravity keeps building velocity.y every airborne frame until the grounded branch resets
        // it.
        velocity.y -= FrameworkInit.gravity * FrameworkInit.dTime;
        velocity.x = moveSpeed * moveState;
        // Writing z back as zero before the move keeps the character on the 2D plane.
        lockV3.Set(controller.transform.position.x, controller.transform.position.y, 0);
        controller.transform.position = lockV3;

        // In a boss zone, horizontal motion is dropped near the screen edge being walked toward.
        // On a 1920-pixel-wide screen the margin is 1920 / 20 = 96 pixels, and gravity still
        // applies.
        if (LevelControl.Instance.isBossZone)
        {//是否为boss房 检测两侧是否完整
            screenPos = LevelControl.Instance.getCamera().WorldToScreenPoint(mTransform.position);
            if (moveState == BulletCode.DIR_LEFT && screenPos.x > 0 + Screen.width / 20)
            {
                tempMove.Set(velocity.x, velocity.y, 0);
            }
            else if (moveState == BulletCode.DIR_RIGHT && screenPos.x < Screen.width - Screen.width / 20)
            {
                tempMove.Set(velocity.x, velocity.y, 0);
            }
            else
            {
                tempMove.Set(0, velocity.y, 0);
            }
            controller.Move(tempMove * FrameworkInit.dTime);
        }
        else
        {
            tempMove.Set(velocity.x, velocity.y, 0);
            controller.Move(tempMove * FrameworkInit.dTime);
        }

        if (controller.isGrounded)
        {
            // Keeps one frame of downward speed while grounded so the next Move still presses into
            // the floor, which CharacterController.isGrounded needs.
            velocity.y = -FrameworkInit.gravity * FrameworkInit.dTime;
            // Landing after a jump clears both jump flags, shows the gun again and plays the
            // landing effect.
            if (isjump || isjump2)
            {
                animator.SetBool("isGround", true);
                isjump = false;
                isjump2 = false;
                gun_action[gunAction].gameObject.SetActive(true);
                setOpenEff(EFF2_Jump1);
            }
        }
        else
        {//空中
            
        }

        // For player IDs 0, 1 and 2, the jump particle stops once the character starts falling.
        if (GameRunSetting.getPlayerID() == 2 || GameRunSetting.getPlayerID() == 0 || GameRunSetting.getPlayerID() == 1)
        {
            if (velocity.y < 0 && p3jumpEff && p3jumpEff.isPlaying)
            {
                p3jumpEff.Stop();
            }
        }


        // While isMove is set, this return also skips every per-frame timer below, including
        // reload progress, melee and the debuff ticks.
        if (isMove)
        {
            return;
        }

        if (ETCInput.instance && LevelControl.Instance.bossState == -1 && playerParachuteTime <= 0)
        {
            float Horizontal = ETCInput.GetAxis("Horizontal");
            // Direction changes only on the ground once the melee wait is over, or in the air
            // during a jump. The ±0.1 dead zone maps small stick values to standing still.
            if (controller.isGrounded && time_playWait <= 0 || (isjump || isjump2))
            {
                if (Horizontal < -0.1f)
                {
                    setMove(BulletCode.DIR_LEFT);
                    saveMoveState = BulletCode.DIR_LEFT;
                }
                else if (Horizontal > 0.1f)
                {
                    setMove(BulletCode.DIR_RIGHT);
                    saveMoveState = BulletCode.DIR_RIGHT;
                }
                else
                {
                    setMove(BulletCode.DIR_STAY);
                    saveMoveState = BulletCode.DIR_STAY;
                }
            }
            float Vertical = ETCInput.GetAxis("Vertical");
            // Pushing down past -0.4 on the ground crouches. Space pressed here drops through only
            // if setJump also sees Vertical at or below -0.45; at -0.42 it crouches but jumps
            // normally.
            if (Vertical < -0.4f && controller.isGrounded)
            {//下蹲
                SetCrouchCollider();
                isCrouch = true;
                animator.SetBool("crouch", true);
                moveSpeed *= crouchSpeed;
                if (Input.GetKeyDown(KeyCode.Space) && canJumpDown)
                {
                    setJump();
                }
            }
            else if (Vertical >= -0.4f || !controller.isGrounded)
            {//站立
                SetNormalCollider();
                if (isCrouch)
                {
                    // Leaving a crouch resets the speed factor to full; upData_moveSplit may lower
                    // it again on its next pass.
                    setMoveSplit(1);
                }
                isCrouch = false;
                animator.SetBool("crouch", false);
            }
            // The aimUp threshold of 0.45 is separate from the crouch threshold, so values between
            // -0.4 and 0.45 neither crouch nor aim up.
            if (Vertical > 0.45f)
            {//仰视
                animator.SetBool("aimUp", true);
            }
            else
            {
                animator.SetBool("aimUp", false);
            }
        }



        // Keyboard controls run after the virtual-axis handling, so in a frame where both are
        // used, a key's setMove call wins.
        if (Input.GetKeyDown(KeyCode.Space))
        {//跳
            setJump();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {//左走
            setMove(BulletCode.DIR_LEFT);
        }
        if (Input.GetKeyUp(KeyCode.A))
        {//左走停止
            setMove(BulletCode.DIR_STAY);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {//右走
            setMove(BulletCode.DIR_RIGHT);
        }
        if (Input.GetKeyUp(KeyCode.D))
        {//右走停止
            setMove(BulletCode.DIR_STAY);
        }
        if (Input.GetKeyDown(KeyCode.J))
        {//开火
            setPlayerFire(true);
        }
        else if (Input.GetKeyUp(KeyCode.J))
        {//关火
            setPlayerFire(false);
        }
        if (Input.GetKeyDown(KeyCode.R))
        {//换弹
            animator.SetTrigger("reload");
        }
        if (Input.GetKeyDown(KeyCode.U))
        {
            animator.SetTrigger("boom");
        }
        if (Input.GetKeyDown(KeyCode.F))
        {//近战
            setPlayKnife();
        }
        if (Input.GetKeyDown(KeyCode.E))
        {//换枪
            changeGun();
        }
        if (Input.GetKeyDown(KeyCode.K))
        {//手雷
            setBomb();
        }
        if (Input.GetKeyDown(KeyCode.L))
        {//支援炸弹
            setMissile();
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            LevelControl.Instance.setLJVisible(true);
            GameRunSetting.setIsShowLJ(true);
        }
        // Order of the per-frame updates: HP display, melee and grenade timers, reload progress,
        // enemy-proximity slowdown, debuff ticks, then missiles, invulnerability and highlight.
        upData_CurrentHp_100();
        setStopKnife();
        setStopBomb();
        upData_Reload();
        upData_moveSplit();
        updata_bulletBuff();
        upData_other();
    }

    public void addEnemyStudy()
    {
        // Spawns two entries, 2 and 3 units to the right of the player.
        EffManager.Instance().addEnemyStudy(transform.position + Vector3.right * 2);
        EffManager.Instance().addEnemyStudy(transform.position + Vector3.right * 3);
    }
    public void addEnemyStudy_Tank()
    {
        EffManager.Instance().addEnemyStudy(transform.position + Vector3.right * 3,1);
    }
    /// <summary>
    /// Resetting the axis after enabling or disabling it stops a held value from carrying over.
    /// </summary>
    public void setETCInPut(bool isUse)
    {
        ETCInput.SetAxisEnabled("Horizontal", isUse);
        ETCInput.ResetAxis("Horizontal");
    }
    public void LateUpdate()
    {
    }


    /// <summary>
    /// Runs at most every 0.1 seconds. Any active enemy inside moveSplitBox halves the speed
    /// factor. With no enemies in the list the factor is left unchanged, and the new factor only
    /// takes effect on the next setMove call.
    /// </summary>
    public void upData_moveSplit()
    {
        time_moveSplitRefresh -= FrameworkInit.dTime;
        if (time_moveSplitRefresh > 0)
        {
            return;
        }
        time_moveSplitRefresh = 0.1f;
        if (LevelControl.enemyList.Count > 0)
        {
            bool enemyNear = false;
            for (int i = 0; i < LevelControl.enemyList.Count; i++)
            {
                if (LevelControl.enemyList[i] && LevelControl.enemyList[i].gameObject.activeSelf &&
                    MyTools.collisions(playerCentre.position, moveSplitBox, LevelControl.enemyList[i].position))
                {
                    enemyNear = true;
                    break;
                }
            }
            if (enemyNear)
            {
                setMoveSplit(0.5f);
            }
            else
            {
                setMoveSplit(1f);
            }
        }
    }

    /// <summary>
    /// Ignored unless the level is open and guide progress is not 9. Left and right set facing,
    /// speed, bullet direction and effect rotation; STAY only zeroes speed and keeps the facing.
    /// </summary>
    public void setMove(int moveState, float moveSpeedMax = 5)
    {
        if (LevelControl.gameState != LevelState.Open || GameData.guideProgress == 9)
        {
            return;
        }

        moveSpeedMax *= moveSpeedSplit;
        switch (moveState)
        {
            case BulletCode.DIR_LEFT:
                this.moveState = BulletCode.DIR_LEFT;
                moveSpeed = moveSpeedMax;
                // A y rotation of 270 faces the model left and 90 faces it right.
                transform.rotation = Quaternion.Euler(0, 270, 0);
                animator.SetFloat("speed", 1.1f);
                setBulletDir(moveState);
                setEffRotation();
                break;
            case BulletCode.DIR_STAY:
                moveSpeed = 0;
                animator.SetFloat("speed", 0);
                break;
            case BulletCode.DIR_RIGHT:
                this.moveState = BulletCode.DIR_RIGHT;
                moveSpeed = moveSpeedMax;
                transform.rotation = Quaternion.Euler(0, 90, 0);
                animator.SetFloat("speed", 1.1f);
                setBulletDir(moveState);
                setEffRotation();
                break;
        }
    }
    /// <summary>
    /// 设置移速
    /// </summary>
    /// <param name="moveSpeedSplit"></param>
    public void setMoveSplit(float moveSpeedSplit)
    {
        this.moveSpeedSplit = moveSpeedSplit;
    }
    /// <summary>
    /// Respawns with full HP. When setNewLifeState was called with 1, the player moves to
    /// newLifePoint with z kept as is. newLifeState then goes back to 0, so later respawns stay in
    /// place until it is set again.
    /// </summary>
    public void newLife()
    {
        LevelControl.isInHoleDead = false;
        isDead = false;
        Hp = HpMax;
        setMove(BulletCode.DIR_STAY);
        isjump = false;
        isjump2 = false;
        animator.SetBool("isGround", true);
        if (newLifeState == 1)
        {
            transform.position = new Vector3(newLifePoint.position.x, newLifePoint.position.y, transform.position.z);
        }
        else if (newLifeState == 0)
        {

        }
        newLifeState = 0;
        // A respawn starts a support-missile barrage without using an item, and grants 3 seconds
        // of invulnerability.
        time_missile = timeMax_missile;
        count_missile = 0;
        Music.Instance().playOtherSound(SoundName.Bombard);
        isGod = true;
        time_god = 3;
        setOpenEff(EFF4_passDoor);
        LevelControl.isPause = false;

        // Each respawn adds two health packs and two grenades to the item counts and refreshes the
        // HUD.
        GameData.itemData[ItemData.ID_Hp].num += 2;
        GameData.itemData[ItemData.ID_Bomb].num += 2;
        GameHUD.Instance.flushHUDTxt();
        GameData.Instance.openTips("获得手雷*2,医疗包*2");
    }
    public void setNewLifePoint(Transform transf)
    {
        newLifePoint = transf;
    }
    /// <summary>
    /// Starts at -1; setNewLifeState defaults to 1, which asks newLife to move the player to the
    /// respawn point.
    /// </summary>
    int newLifeState = -1;
    public void setNewLifeState(int newLifeS = 1)
    {
        newLifeState = newLifeS;
    }
    /// <summary>
    /// Shows or hides the reload bar canvas; fill is only written when showing.
    /// </summary>
    public void setOpenReload(bool isOpen, float fill)
    {
        canvas.gameObject.SetActive(isOpen);
        if (isOpen)
        {
            reload.fillAmount = fill;
        }
    }
    /// <summary>
    /// With kaiguan_10 set to 1, no packs left and guide progress above 110, an offer panel opens
    /// instead of a tip. Otherwise an empty stock shows a tip and returns.
    /// </summary>
    public void setUseHpBox()
    {
        if (GameData.kaiguan_10 == 1 && GameData.itemData[ItemData.ID_Hp].num <=0&& GameData.guideProgress > 110)
        {//不能使用道影
            Libao.Instance.openLibao6();
            return;
        }
        else if (GameData.itemData[ItemData.ID_Hp].num <= 0)
        {
            GameData.Instance.openTips("医疗包已用完");
            Debug.Log("当前没有hp血包");
            return;
        }
        setOpenEff(EFF0_ADDHPBox);
        // The heal goes through setHit with a positive amount, which clamps the result to HpMax.
        setHit(hpBoxAddhp, 1);
        GameData.itemData[ItemData.ID_Hp].num -= 1;
        GameData.setChengjiu(2, 1);
        SaveData.save();
        Music.Instance().playOtherSound(SoundName.Heal);
        GameHUD.Instance.flushHUDTxt();
    }
    /// <summary>
    /// 刷新玩家血量百分比
    /// </summary>
    public void upData_CurrentHp_100()
    {
        GameHUD.Instance.setHp(Hp * 1.0f / HpMax * 1.0f);
        if ((Hp * 1.0f / HpMax * 1.0f) < 0.3f)
        {
            time_hpWarning -= FrameworkInit.dTime;
            if (time_hpWarning <= 0)
            {
                GameHUD.Instance.openPlayerHpWarning();
                // The next warning comes sooner as HP falls: at 10 percent the interval is 1 - 0.2
                // * 1.5 = 0.7 seconds, and at 0 it is 0.55 seconds.
                time_hpWarning = 1 - (0.3f - (Hp * 1.0f / HpMax * 1.0f)) * 1.5f;
            }
            GameHUD.Instance.openPlayerHpBoxWarning(true);
        }
        else
        {
            GameHUD.Instance.openPlayerHpBoxWarning(false);
        }
    }
    /// <summary>
    /// 判断玩家血量是否满
    /// </summary>
    /// <returns></returns>
    public bool isHpFull()
    {
        return Hp >= HpMax;
    }
    /// <summary>
    /// 刷新换弹进度
    /// </summary>
    private void upData_Reload()
    {
        if (isReload && time_Reload > 0)
        {
            time_Reload -= FrameworkInit.dTime;
            setOpenReload(true, 1 - time_Reload / timeMax_Reload);
            if (time_Reload <= 0)
            {
                time_Reload = 0;
                setReloadOver();
            }
        }
    }

    /// <summary>
    /// A second call during a reload is ignored, so the first gun ID and duration stay in effect.
    /// </summary>
    public void setReloadNow(int gunID, float reloadTime)
    {//开始换弹

        if (isReload)
        {
            return;
        }

        timeMax_Reload = reloadTime;
        time_Reload = reloadTime;
        gunID_Reload = gunID;
        isReload = true;
        setOpenReload(true, 0);
        Music.Instance().playOtherSound(SoundName.Reload);
    }
    /// <summary>
    /// Refills the magazine for the gun that started the reload.
    /// </summary>
    void setReloadOver()
    {
        GameBean.qiangxieBean[gunID_Reload].zidanNum = GameData.qiangxieData[gunID_Reload].zidanMax;
        // No spare magazine is used up in try-on-map mode, for gun 0, for guns at level 5 or
        // higher, or below guide progress 107.
        if (GameRunSetting.getGameMode() == GameMode.GameTryOnMap || gunID_Reload == 0
            || GameBean.qiangxieBean[gunID_Reload].lv >= 5|| GameData.guideProgress<107)
        {
            Debug.Log("手枪ID0 其他枪械5级满级 子弹无限");
        }
        else
        {
            GameBean.qiangxieBean[gunID_Reload].danjiaNum -= 1;
        }

        isReload = false;
        LevelControl.Instance.playerObj.setOpenReload(false, 0);
        // Firing resumes in whatever state saveFire held when the reload finished.
        setPlayerFire(saveFire);
        fireAction(saveFire);
    }
    /// <summary>
    /// 检测是否在换弹
    /// </summary>
    /// <returns></returns>
    public bool getIsReload()
    {
        return isReload;
    }

    /// <summary>
    /// 支援导弹
    /// </summary>
    private void upData_other()
    {
        if (bMaker != null && isReload)
        {
            setPlayerFire(false);
        }
        //刷新canvas朝向
        if (canvas.gameObject.activeSelf)
        {
            // The canvas is a child of the rotating player, so its world rotation is reset to
            // identity each frame it is shown.
            canvas.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
        if (time_missile > 0)
        {
            time_missile -= FrameworkInit.dTime;
            count_missile++;
            if (count_missile % 10 == 0)
            {
                EffManager.Instance().addMissile();
            }
            // During guide step 6, the end of a barrage schedules setMissileStudyOver 2 seconds
            // later.
            if (time_missile <= 0 && GameData.guideProgress == 6)
            {
                Invoke("setMissileStudyOver", 2);
            }

        }
        if (isGod)
        {
            time_god -= FrameworkInit.dTime;
            if (time_god <= 0)
            {
                isGod = false;
            }
        }
        if (isHighlight)
        {
            // The check uses the value before decrementing: starting from 2, the normal texture
            // returns on the third call.
            if ((countHighlight--) <= 0)
            {
                setTexture(false);
            }
        }
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(playerCentre.position, moveSplitBox);
    }

    /// <summary>
    /// 开启特效
    /// </summary>
    /// <param name="Eff"></param>
    public void setOpenEff(int Eff)
    {
        allEff[Eff].SetActive(false);
        allEff[Eff].SetActive(true);
        if (moveState == BulletCode.DIR_LEFT)
        {
            allEff[Eff].transform.localRotation = Quaternion.Euler(0, 90, 0);
        }
        else
        {
            allEff[Eff].transform.localRotation = Quaternion.Euler(0, -90, 0);
        }
    }

    /// <summary>
    /// After a turn, only active effects are rotated to the new facing; inactive ones get their
    /// rotation when setOpenEff next starts them.
    /// </summary>
    void setEffRotation()
    {
        for (int i = 0; i < allEff.Length; i++)
        {
            if (allEff[i].activeSelf)
            {
                if (moveState == BulletCode.DIR_LEFT)
                {
                    allEff[i].transform.localRotation = Quaternion.Euler(0, 90, 0);
                }
                else
                {
                    allEff[i].transform.localRotation = Quaternion.Euler(0, -90, 0);
                }
            }
        }
    }

    /// <summary>
    /// 霰弹枪开火动画
    /// </summary>
    public void setShotGunPlay()
    {
        animator.SetBool("fire", true);
        Invoke("setShotGunStop", 0.05f);
    }
    public void setShotGunStop()
    {
        animator.SetBool("fire", false);
    }

    /// <summary>
    /// Gun IDs 10, 15, 16 and 8 always fire straight ahead; other guns aim at LevelControl's
    /// nearest enemy.
    /// </summary>
    private void updata_LookAt()
    {//太卡了 关掉
        GameObject eObjNear = null;
        float angle = 0;
        if (bMaker != null)
        {
            if (bMaker.gunID == 10)
            {
                eObjNear = null;
            }
            else if (bMaker.gunID == 15 || bMaker.gunID == 16)
            {
                eObjNear = null;
            }
            else if (bMaker.gunID == 8)
            {
                eObjNear = null;
            }
            else
            {
                eObjNear = LevelControl.Instance.getNearEnemy();
            }
        }

        if (eObjNear == null)
        {
            if (bMaker != null)
            {
                bMaker.setAngleFire(0);
            }
            animator.SetFloat("angle", 0);
            return;
        }

        gunFirePosition = gun_action[gunAction].fireLookAt.position;

        // When facing left, the fire angle is turned by 180 and the animator angle is mirrored: an
        // angle of 170 gives 10, and -170 gives -10.
        if (transform.position.x > eObjNear.transform.position.x && moveState == BulletCode.DIR_LEFT)
        {
            angle = MyFUNC.getAngle(gunFirePosition.x, gunFirePosition.y, eObjNear.transform.position.x, eObjNear.transform.position.y);
            bMaker.setAngleFire(angle + 180);

            if (angle > 0)
            {
                animator.SetFloat("angle", 180 - angle);
            }
            else
            {
                animator.SetFloat("angle", -angle - 180);
            }
        }
        else if (transform.position.x < eObjNear.transform.position.x && moveState == BulletCode.DIR_RIGHT)
        {
            angle = MyFUNC.getAngle(gunFirePosition.x, gunFirePosition.y, eObjNear.transform.position.x, eObjNear.transform.position.y);
            bMaker.setAngleFire(angle);
            animator.SetFloat("angle", angle);
        }
        else
        {
            bMaker.setAngleFire(0);
            animator.SetFloat("angle", 0);
        }
    }
    /// <summary>
    /// Checks one candidate and returns it only if it sits in front of the fire point, within the
    /// facing cone and between 2 and 7 units away; otherwise it returns null. It also overwrites
    /// angle, enemyDistance, lockDistance and playerAxisObj's position.
    /// </summary>
    public GameObject getEnemy(GameObject enemyObj)
    {
        lockedEnemy = null;
        lockDistance = 7;
        angle = 0;
        enemyDistance = 0;
        playerAxisObj.position = gun_action[gunAction].fireLookAt.position;
        if (transform.position.x > enemyObj.transform.position.x && moveState == BulletCode.DIR_LEFT)
        {//面朝左
            angle = MyFUNC.getAngle(playerAxisObj.position.x, playerAxisObj.position.y, enemyObj.transform.position.x, enemyObj.transform.position.y);
            // Adding 360 and taking the remainder puts the angle in 0 to 360, so -170 becomes 190
            // and falls inside the 135 to 225 window.
            angle += 360;
            angle %= 360;
            enemyDistance = Vector3.Distance(playerAxisObj.position, enemyObj.transform.position);
            // Rounds the distance to two decimals before comparing: 7.004 becomes 7.00 and still
            // counts as within range.
            enemyDistance = Mathf.RoundToInt(enemyDistance * 100) / 100f;
            if (angle > 135 && angle < 225 && enemyDistance <= lockDistance && lockDistanceMin <= enemyDistance)
            {
                lockDistance = enemyDistance;
                lockedEnemy = enemyObj;
            }
        }
        else if (transform.position.x < enemyObj.transform.position.x && moveState == BulletCode.DIR_RIGHT)
        {//面朝右

            angle = MyFUNC.getAngle(playerAxisObj.position.x, playerAxisObj.position.y, enemyObj.transform.position.x, enemyObj.transform.position.y);
            enemyDistance = Vector3.Distance(playerAxisObj.position, enemyObj.transform.position);
            enemyDistance = Mathf.RoundToInt(enemyDistance * 100) / 100f;
            if (angle < LockRangeAngle && angle > -LockRangeAngle && enemyDistance <= lockDistance && lockDistanceMin <= enemyDistance)
            {
                lockDistance = enemyDistance;
                lockedEnemy = enemyObj;
            }
        }
        else
        {

        }

        return lockedEnemy;
    }
    /// <summary>
    /// Swaps the main texture of the first material; when the highlight is turned on, upData_other
    /// switches back after the countdown.
    /// </summary>
    public void setTexture(bool isHighlight)
    {
        this.isHighlight = isHighlight;
        if (isHighlight)
        {
            countHighlight = 2;
            skinMR.materials[0].SetTexture("_MainTex", playerFireTexture);
        }
        else
        {
            skinMR.materials[0].SetTexture("_MainTex", playerTexture);
        }
    }

    /// <summary>
    /// 设置bulletMaker的生成方向
    /// </summary>
    /// <param name="dir"></param>
    public void setBulletDir(int dir)
    {
        bMaker = gun_action[gunAction].allGun[gunIndex].GetComponent<BulletMaker>();
        bMaker.setDir(dir);
    }

    /// <summary>
    /// 玩家受击血量增减
    /// </summary>
    /// <param name="addHp"></param>
    /// <param name="hitEffType"> 0无方向受击 1面朝方向受击</param>
    /// <param name="bBuff"></param>
    public void setHit(int addHp, int hitEffType = 1,BulletBuff[] bBuff=null)
    { if (isGod)//无敌时免疫伤害
        {
            return;
        }
        if (isDead)
        {
            return;
        }
        if(LevelControl.gameState==1)
        {
            return;
        }

        Hp += addHp;
        Debug.Log("addHp============" + addHp);
        if(GameData.guideProgress < 107)
        {
            // Below guide step 7, except step 3, every change refills HP. The floor below is HpMax
            // / 10 in integer division: with HpMax 1000 and Hp 50, a hit of -200 leaves 100.
            if(GameData.guideProgress < 7 && GameData.guideProgress != 3)
            {
                Hp = HpMax;
            }
            if(Hp < HpMax / 10)
            {
                Hp = HpMax / 10;
                // The first time the floor is reached during step 7, the death-tutorial animation
                // and guide 7 play; isFirstShowGuide keeps this to once.
                if (isFirstShowGuide)
                {
                    isFirstShowGuide = false;
                    if (GameData.guideProgress == 7)
                    {
                        setDieStudy();
                        StartCoroutine(GuideControl.Instance.showGuide(7));
                    }
                }
            }
        }

        if (GameRunSetting.getGameMode() == GameMode.GameTryOnMap && Hp < HpMax / 10)
        {
            Hp = HpMax / 10;
        }

        // A change of exactly zero goes to the healing branch and only clamps.
        if (addHp < 0)
        {//debuff生效 玩家被击中
            GameRunSetting.setAddPlayerHit();
            GameHUD.Instance.openPlayerHit();
            playHitEff(hitEffType);
            playHitNum(addHp);
            if (Hp <= 0)
            {//死亡
                Hp = 0;
                isDead = true;
                playDeadEff();
                setDead();
            }
            else
            {
                // Debuffs from the hit are registered only if the player survives it.
                setBulletBuff(bBuff);
            }
        }
        else
        {//加血
            playAddHpEff();
            if (Hp > HpMax)
            {
                Hp = HpMax;
            }
        }
    }
    /// <summary>
    /// 玩家血量变化
    /// </summary>
    /// <param name="addHp_100"> [-99,99] >0加血 <0减血</param>
    /// <param name="hitEffType"> 0无方向受击 1面朝方向受击</param>
    public void setHit_100(float addHp_100,int hitEffType = 0, BulletBuff[] bBuff = null)
    {
        int addHp = (int)(HpMax * addHp_100 * 100 / 10000);
        setHit(addHp, hitEffType, bBuff);
    }

    public int getHpMax()
    {
        return HpMax;
    }




    /// <summary>
    /// A null array means the hit carried no debuffs.
    /// </summary>
    private void setBulletBuff(BulletBuff[] bBuffs)
    {
        if (bBuffs == null)
        {//无debuff
            return;
        }

        for (int i = 0; i < bBuffs.Length; i++)
        {
            setUpDataBulletBuff(bBuffs[i]);
        }
    }
    /// <summary>
    /// Active debuffs, with at most one entry per BulletType because setUpDataBulletBuff merges
    /// repeats.
    /// </summary>
    private List<BulletBuff> bBuff_list = new List<BulletBuff>();
    /// <summary>
    /// A repeat of an existing type replaces its value and remaining time but keeps its tick
    /// counter, so the next tick still comes on its old schedule. A new type is added and its start
    /// hook runs.
    /// </summary>
    void setUpDataBulletBuff(BulletBuff bBuff)
    {
        if (bBuff.type == BulletType.none)
        {//无效debuff
            return;
        }
        bool isUp = false;
        for (int i = 0; i < bBuff_list.Count; i++)
        {
            if (bBuff.type == bBuff_list[i].type)
            {//增加已存在的debuff
                isUp = true;
                bBuff_list[i].value = bBuff.value;
                bBuff_list[i].time = bBuff.time;
                break;
            }
        }
        if (!isUp)
        {
            // BulletBuff fields are assigned through a list element, so it is a reference type;
            // the list holds the caller's own instance, and the tick updates change that object.
            bBuff_list.Add(bBuff);
            setBulletBuffStart_end(true, bBuff);
        }
    }
    /// <summary>
    /// 玩家增加子弹
    /// </summary>
    public void setAddGunBullet()
    {

        if (bMaker)
        {
            bMaker.addGunBullet();
        }
    }

    void playHitNum(int num, bool isBigNum=false)
    {

    }
    /// <summary>
    /// 玩家受击--播放血量变化特效
    /// </summary>
    /// <param name="hitType"></param>
    void playHitEff(int hitType)
    {
        switch (hitType)
        {
            case 0:
                setOpenEff(EFF1_HeroHit);
                break;
            case 1:
                setOpenEff(EFF1_HeroHit_Near);
                break;
        }
    }
    void playAddHpEff()
    {
        
    }
    void playDeadEff()
    {
       
    }

    /// <summary>
    /// 刷新debuff
    /// </summary>
    void updata_bulletBuff()
    {
        for (int i = 0, length = bBuff_list.Count; i < length; i++)
        {
            bBuff_list[i].timeCount += FrameworkInit.dTime;
            if (bBuff_list[i].timeCount > 1)
            {//作用启动
                bBuff_list[i].time -= bBuff_list[i].timeCount;
                bBuff_list[i].timeCount = 0;
                setBulletBuffHit(bBuff_list[i]);
                if (bBuff_list[i].time <= 0)
                {
                    setBulletBuffStart_end(false, bBuff_list[i]);
                    // After removing an entry, the length is re-read and the index steps back, so
                    // the element that moved into this slot is not skipped.
                    bBuff_list.RemoveAt(i);
                    length = bBuff_list.Count;
                    i--;
                }
            }
        }
    }
    /// <summary>
    /// buff开始作用
    /// </summary>
    /// <param name="bBuff"></param>
    void setBulletBuffStart_end(bool isStart, BulletBuff bBuff)
    {
        switch (bBuff.type)
        {
            case BulletType.fire:
                if (isStart)
                {
                }
                else
                {

                }
                break;
            case BulletType.ice:
                if (isStart)
                {

                }
                else
                {

                }
                break;
            case BulletType.toxin:
                if (isStart)
                {

                }
                else
                {

                }
                break;
        }
    }
    /// <summary>
    /// buff产生效果
    /// </summary>
    /// <param name="bBuff"></param>
    void setBulletBuffHit(BulletBuff bBuff)
    {
        switch (bBuff.type)
        {
            case BulletType.fire:
                setHit(-(int)bBuff.value, 1);
                break;
            case BulletType.ice:
                break;
            case BulletType.toxin:
                setHit(-(int)bBuff.value, 1);
                break;
        }
    }



    /// <summary>
    /// 设置判断跳跃函数
    /// </summary>
    public void setJump()
    {
        if (GameData.guideProgress == 9)
        {
            return;
        }
        if (LevelControl.gameState != LevelState.Open)
        { 
            return;
        }
        float Vertical = ETCInput.GetAxis("Vertical");
        // On a drop-through platform with the stick at or below -0.45, collisions with every
        // platform in downCollider are ignored and no jump happens.
        if (canJumpDown && Vertical <= -0.45f)
        {//玩家从小平台放弃跳向下走
            for (int i = 0; i < downCollider.Count; i++)
            {
                    Physics.IgnoreCollision(collider, downCollider[i]);
            }
            return;
        }

        // A second press while airborne from a jump gives the double jump with the same upward
        // speed of 15. Further presses do nothing until landing clears both flags.
        if (isjump)
        {
            if (!isjump2)
            {//二段跳
                velocity.y = 15;
                isjump2 = true;
                animator.SetTrigger("jump2");
                if (GameRunSetting.getPlayerID() == 2 || GameRunSetting.getPlayerID() == 0 || GameRunSetting.getPlayerID() == 1)
                {
                    if (p3jumpEff)
                    {
                    }
                }
                else
                {
                }
                Music.Instance().playOtherSound(SoundName.Jump);
            }
        }
        else
        {
            // Walking off a ledge does not set isjump, so the first press in mid-air counts as the
            // first jump.
            velocity.y = 15;
            isjump = true;
            animator.SetTrigger("jump");
            animator.SetBool("isGround", false);
            if (GameRunSetting.getPlayerID()==2|| GameRunSetting.getPlayerID() == 0 || GameRunSetting.getPlayerID() == 1)
            {
                if (p3jumpEff)
                {
                }
            }
            Music.Instance().playOtherSound(SoundName.Jump);
        }



    }
    public void setJump2Over()
    {
        if (!isReload)
        {
        }
    }

    public void setPassDoor()
    {
        setOpenEff(EFF4_passDoor);
    }

    /// <summary>
    /// Cycles through the configured guns and wraps: with three guns the index goes 0, 1, 2, 0.
    /// Ignored while the level is not open or during a reload.
    /// </summary>
    public void changeGun()
    {
        if (LevelControl.gameState != LevelState.Open)
        {
            return;
        }
        if (bMaker != null && isReload)
        {
            return;
        }
        if (++gunListIndex > GameRunSetting.getGunIDs().Length - 1)
        {
            gunListIndex = 0;
        }
        changeGunID(GameRunSetting.getGunIDs()[gunListIndex]);
    }

    /// <summary>
    /// 初始化当前枪械
    /// </summary>
    void changeGunInit()
    {
        int[] gunIDs = GameRunSetting.getGunIDs();
        if(GameData.studyGunID != -1)
        {
            for(int i = 0; i < gunIDs.Length; i++)
            {
                if(i != 0 && GameData.studyGunID == gunIDs[i])
                {
                    GameData.studyGunID = -1;
                    return;
                }
            }
            GameData.studyGunID = -1;
        }
        // If the last-used gun is in any slot after the first, the gun already equipped is kept;
        // otherwise the gun at gunListIndex is equipped.
        for(int i = 0; i < gunIDs.Length; i++)
        {
            if(i != 0 && GameData.useGunID == gunIDs[i])
            {
                return;
            }
        }
        changeGunID(GameRunSetting.getGunIDs()[gunListIndex]);
    }


    /// <summary>
    /// 主动换当前枪
    /// </summary>
    /// <param name="GunID"></param>
    public void changeGunID(int GunID)
    {
        if (bMaker!=null && isReload)
        {
            return;
        }

        currentGunID = GunID;
        int newGunAction = GameRunSetting.gunReadyData[GunID][0];
        int newGunIndex = GameRunSetting.gunReadyData[GunID][1];
        // Firing is stopped on the outgoing gun before the switch so it does not keep firing while
        // hidden.
        bMaker = gun_action[gunAction].allGun[gunIndex].GetComponent<BulletMaker>();
        bMaker.setFire(false);
        if (newGunAction != gunAction)
        {
            gun_action[gunAction].gameObject.SetActive(false);
            gunAction = newGunAction;
        }
        gunIndex = newGunIndex;

        gun_action[gunAction].gameObject.SetActive(true);
        // Hides every gun in the action, then shows only the chosen one, so at most one gun in the
        // set is visible.
        setAllGunVisible(gunAction);
        gun_action[gunAction].allGun[gunIndex].SetActive(true);
        animator.runtimeAnimatorController = runtimeAnimator[gunAction];
        // setBulletDir re-reads bMaker from the new gun, so bMaker refers to the new weapon from
        // here on.
        setBulletDir(moveState);
        Debug.Log("bMaker.gunID==="+ bMaker.gunID);
        bMaker.setFire(false);
        animator.SetBool("isGround", true);
    }

    /// <summary>
    /// 武器捡起 临时换枪
    /// </summary>
    /// <param name="gunID">枪ID</param>
    public void changeGunID_Item(int gunID)
    {
        if (isMove)
        {
            return;
        }
        saveGunID = currentGunID;
        changeGunID(gunID);
    }
    int saveGunID = -1;
    /// <summary>
    /// Switches back to the gun remembered by changeGun_SaveGun, then clears the memory to -1.
    /// </summary>
    public void changeGun_SaveGun()
    {
        changeGunID(saveGunID);
        saveGunID = -1;
    }

    /// <summary>
    /// 设置ga动画下所有枪械不可见
    /// </summary>
    void setAllGunVisible(int gunAction)
    {
        for (int i = 0; i < gun_action[gunAction].allGun.Length; i++)
        {
            gun_action[gunAction].allGun[i].SetActive(false);
        }
    }
    /// <summary>
    /// 设置开关火的状态
    /// </summary>
    /// <param name="fire"></param>
    void setFire(bool fire)
    {
        bMaker = gun_action[gunAction].allGun[gunIndex].GetComponent<BulletMaker>();
        bMaker.setFire(fire);
    }
    #region 枪械开火
    /// <summary>
    /// 设置玩家是否开火
    /// </summary>
    /// <param name="fire"></param>
    public void setPlayerFire(bool fire)//开火接口
    {
        if (LevelControl.gameState != LevelState.Open)
        {
            return;
        }
        if (bMaker == null)
        {
            return;
        }
        if (bMaker.gunID == 2 || bMaker.gunID == 3
            || bMaker.gunID == 4 || bMaker.gunID == 5
            || bMaker.gunID == 13)
        {//霰弹枪 左轮类 狙击枪
            if (isReload)
            {
                return;
            }
            else
            {
                fireAction(fire);
            }
        }
        else
        {
            if (isReload && fire)
            {
                return;
            }
            else
            {
                if (fire != animator.GetBool("fire"))
                {
                    fireAction(fire);
                }
            }
        }
        
    }
    /// <summary>
    /// Refills both the magazine and the spare magazines of the current gun to their maximums, at
    /// no cost.
    /// </summary>
    public void buyBullet()
    {
        GameBean.qiangxieBean[currentGunID].zidanNum = GameData.qiangxieData[currentGunID].zidanMax;

        GameBean.qiangxieBean[currentGunID].danjiaNum = GameData.qiangxieData[currentGunID].danjiaMax;
    }
    /// <summary>
    /// 玩家金币购买子弹
    /// </summary>
    public void buyBullet1()
    {
        if (GameData.gold >= GameData.qiangxieData[currentGunID].danjiaPrice)
        {//金币足够
            if (GameBean.qiangxieBean[currentGunID].zidanNum <= 0)
            {//弹药空了 换弹
                GameData.gold -= GameData.qiangxieData[currentGunID].danjiaPrice;
                GameBean.qiangxieBean[currentGunID].zidanNum = GameData.qiangxieData[currentGunID].zidanMax;
                GameData.Instance.openTips("子弹购买成功");
            }
            else if (GameBean.qiangxieBean[currentGunID].danjiaNum < GameData.qiangxieData[currentGunID].danjiaMax)
            {//弹药没有 增加弹药
                GameData.gold -= GameData.qiangxieData[currentGunID].danjiaPrice;
                GameBean.qiangxieBean[currentGunID].danjiaNum++;
                GameData.Instance.openTips("弹夹购买成功");
            }
            else
            {
                GameData.Instance.openTips("弹夹已满");
            }
        }
        else
        {
            GameData.openGold();
        }
    }

    /// <summary>
    /// 执行开关火的动作
    /// </summary>
    public void fireAction(bool openfire)
    {
        setFire(openfire);//设置是否检测开火
        if (openfire)
        {
            if (bMaker.gunID != 2 && bMaker.gunID != 3
            && bMaker.gunID != 4 && bMaker.gunID != 5
            && bMaker.gunID != 13)
            {//非霰弹枪类开火动画
                animator.SetBool("fire", openfire);
            }
        }
        else
        {//关火
            animator.SetBool("fire", openfire);
        }

        if (openfire)
        {
            if (!gun_action[1].gameObject.activeSelf)
            {
            }
        }
    }
    public void GunActive()
    {
        gun_action[1].gameObject.SetActive(true);
    }
    public void GunDeactive()
    {
        gun_action[1].gameObject.SetActive(false);
    }

    #endregion

    #region 近战
    /// <summary>
    /// time_playKnife is the 0.7-second swing window, time_playBomb is the 0.8-second grenade
    /// cooldown, and playerKnife_once limits setKnifeAttack to one hit per swing.
    /// </summary>
    float time_playKnife;
    float time_playBomb;
    bool playerKnife_once;
    /// <summary>
    /// A swing at time 0 keeps the knife out until 0.7 and blocks input until 0.75, so the next
    /// swing can start at 0.75. Knife IDs below 6 use attack type 0 and the rest use 1.
    /// </summary>
    public void setPlayKnife()
    {
        if (LevelControl.gameState != LevelState.Open)
        {
            return;
        }
        if (time_playKnife > 0.1)
        {
            return;
        }
        if (time_playWait > 0)
        {//移动间隔
            return;
        }
        if (knifeID < 6)
        {
            animator.SetFloat("attackType", 0);
        }
        else
        {
            animator.SetFloat("attackType", 1);
        }
        if (isCrouch)
        {
            animator.SetTrigger("crouchKnife");
        }
        else
        {
            animator.SetBool("knife", true);
        }

        time_playKnife = 0.7f;
        time_playWait = 0.75f;
        // Turning the effect off and on restarts it for each swing.
        allKnifeEff[knifeID].SetActive(false);
                allKnifeEff[knifeID].SetActive(true);
        Debug.Log(knifeID);
                allKnifeObj[knifeID].SetActive(true);
        Debug.Log("setPlayKnife-------------knifeID="+knifeID);
        Music.Instance().playKnifeSound();
        // A swing on the ground stops walking; setStopKnife resumes the last input direction when
        // the wait ends.
        if (controller.isGrounded)
        {
            setMove(BulletCode.DIR_STAY);
        }
    }

    public void setKnifeEnd()
    {
        animator.SetBool("knife", false);
    }
    /// <summary>
    /// When the wait ends, another hit is allowed and walking resumes. When the swing window ends,
    /// the knife is hidden and the gun goes back to saveFire.
    /// </summary>
    public void setStopKnife()
    {
        if (time_playWait > 0)
        {
            time_playWait -= FrameworkInit.dTime;
            if (time_playWait <= 0)
            {
                time_playWait = 0;
                playerKnife_once = false;
                if (saveMoveState != BulletCode.DIR_STAY)
                {
                    setMove(saveMoveState);
                }
            }
        }
        if (time_playKnife > 0)
        {
            time_playKnife -= FrameworkInit.dTime;
            if (time_playKnife <= 0)
            {
                time_playKnife = 0;
                allKnifeObj[knifeID].SetActive(false);
                bMaker.setFire(saveFire);
            }
        }
    }

    #endregion
    /// <summary>
    /// Stores the value; the attack-up effect plays only when GameRunSetting's LJ display is on.
    /// </summary>
    public void setAddAtk_LiaoJi(float liaoji)
    {
        addAtk_liaoji = liaoji;
        if (GameRunSetting.getIsShowLJ())
        {
            setOpenEff(EFF8_addAtk);
        }
    }
    public float getAddAtk_LiaoJi()
    {
        return addAtk_liaoji;
    }
    /// <summary>
    /// Opens the lose screen; HP and isDead are already set by setHit.
    /// </summary>
    public void setDead()
    {//玩家死亡
        GameHUD.Instance.openLose((int)LevelLoseType.Dead);
    }
    /// <summary>
    /// Stops movement and firing, turns the model to y = 180 and hides the gun for the win
    /// animation.
    /// </summary>
    public void setWin()
    {
        setMove(BulletCode.DIR_STAY);
        setPlayerFire(false);
        animator.SetTrigger("win");
        transform.rotation = Quaternion.Euler(0, 180, 0);

        gun_action[gunAction].gameObject.SetActive(false);
    }
    /// <summary>
    /// Plays the death animation for the tutorial without opening the lose screen, and turns off
    /// horizontal input until setETCInPut turns it back on.
    /// </summary>
    public void setDieStudy()
    {//玩家死亡
        setMove(BulletCode.DIR_STAY);
        setPlayerFire(false);
        animator.SetTrigger("die");
        gun_action[gunAction].gameObject.SetActive(false);
        setETCInPut(false);
    }
    #region 手榴弹
    /// <summary>
    /// The cooldown stops a held key from throwing again. The item checks match setUseHpBox, and
    /// the gun is hidden until setStopBomb shows it after 0.8 seconds.
    /// </summary>
    public void setBomb()
    {
        if (time_playBomb > 0)
        {//防止按住一直扔
            return;
        }
        if (LevelControl.gameState != LevelState.Open)
        {
            return;
        }
        if (GameData.kaiguan_10 == 1 && GameData.itemData[ItemData.ID_Bomb].num <=0 && GameData.guideProgress > 110)
        {//不能使用道影
            Libao.Instance.openLibao6();
            return;
        }
        else  if (GameData.itemData[ItemData.ID_Bomb].num <= 0)
        {
            GameData.Instance.openTips("手雷已用完");
            return;
        }

        animator.SetTrigger("boom");
        // The item is used up and the grenade spawned 0.2 seconds later in setBomb_play, in time
        // with the throw animation.
        Invoke("setBomb_play", 0.2f);
        time_playBomb = 0.8f;
        gun_action[gunAction].gameObject.SetActive(false);

    }
    /// <summary>
    /// Clones the throwGrenades template, points it in the facing direction and places it 0.6 units
    /// ahead and 1.4 units up.
    /// </summary>
    private void setBomb_play()
    {
            GameData.itemData[ItemData.ID_Bomb].num--;
            GameData.setChengjiu(3, 1);
            SaveData.save();
        Throw_Grenades lGrenades_clone = Instantiate(throwGrenades);
        lGrenades_clone.gameObject.SetActive(true);
        lGrenades_clone.setDir(moveState); 
        if (moveState == BulletCode.DIR_LEFT)
        {
            lGrenades_clone.transform.position = mTransform.position + new Vector3(-0.6f, 1.4f, 0);
        }
        else
        {
            lGrenades_clone.transform.position = mTransform.position + new Vector3(0.6f, 1.4f, 0);
        }
        GameHUD.Instance.flushHUDTxt();
    }
    #endregion

    #region 导弹
    /// <summary>
    /// Uses up one support item even while a barrage is running; in that case the timer is left as
    /// is and the barrage is not lengthened.
    /// </summary>
    public void setMissile()
    {
        if (LevelControl.gameState != LevelState.Open)
        {
            return;
        }

        if (GameData.kaiguan_10 == 1 && GameData.itemData[ItemData.ID_Missile].num<=0 && GameData.guideProgress>110)
        {//不能使用道影
            Libao.Instance.openLibao6();
            return;
        }
        else if (GameData.itemData[ItemData.ID_Missile].num <= 0)
        {
            GameData.Instance.openTips("支援包已用完");
            Debug.Log("当前没有支援包");
            return;
        }

        GameData.itemData[ItemData.ID_Missile].num--;
        GameData.setChengjiu(4, 1);
        SaveData.save();

        if (time_missile <= 0)
        {
            time_missile = timeMax_missile;
            count_missile = 0;
        }
        Music.Instance().playOtherSound(SoundName.Bombard);
    }
    /// <summary>
    /// Starts a tutorial barrage of twice the normal length (5 seconds) without using an item.
    /// </summary>
    public void setMissileStudy()
    {
        time_missile = timeMax_missile*2;
        count_missile = 0;
        Music.Instance().playOtherSound(SoundName.Bombard);
        LevelControl.Instance.bossTeach.teachMissile = 1;
        ItemData tempItemData = GameData.itemData[ItemData.ID_Missile]; tempItemData.num = tempItemData.num;
    }
    /// <summary>
    /// Called by Invoke from upData_other when the tutorial barrage ends during guide step 6.
    /// </summary>
    private void setMissileStudyOver()
    {
        GameData.guideProgress = 106;
        GameHUD.Instance.openWin(5);
    }
    /// <summary>
    /// Shows the gun again once the grenade cooldown runs out.
    /// </summary>
    void setStopBomb()
    {
        if (time_playBomb > 0)
        {
            time_playBomb -= FrameworkInit.dTime;
            if (time_playBomb <= 0)
            {
                time_playBomb = 0;
                gun_action[gunAction].gameObject.SetActive(true);
            }
        }
    }
    #endregion


    /// <summary>
    /// Sweeps a sphere of radius 1, a third of a unit above the feet, 2 units forward against the
    /// Enemy and Block layers. One buff roll is shared by every enemy hit in this swing.
    /// </summary>
    public void setKnifeAttack()
    {
        if (playerKnife_once)
            return;
        playerKnife_once = true;
        Debug.Log("近战");
        RaycastHit[] enemyHits = Physics.SphereCastAll(transform.position + Vector3.up / 3, 1, transform.forward, 2, 1 << MyData.getLayerID("Enemy"));
        RaycastHit[] blockHits = Physics.SphereCastAll(transform.position + Vector3.up / 3, 1, transform.forward, 2, 1 << MyData.getLayerID("Block"));
        List<BulletBuff> buffList = getKnifeList();
        if (enemyHits.Length > 0)
        {//检测玩家身前是否有敌人
            EnemyBase eBase;
            for (int i = 0; i < enemyHits.Length; i++)
            {
                eBase = enemyHits[i].transform.GetComponent<EnemyBase>();
                // Skips hits without an EnemyBase and enemies already dead.
                if (eBase != null && !eBase.IsDeath())
                {
                    eBase.Hit(knifeATK, buffList, EnemyHitType.Sword);
                }
            }

            for (int i = 0; i < buffList.Count; i++)
            {
                Debug.Log("!!!" + buffList[i].type);
            }

            // Lifesteal heals its value as a percentage of HpMax: a value of 5 with HpMax 600
            // restores 30, once per swing, not once per enemy.
            int buffLoc = getBulletBuffHas(buffList, BulletType.suckblood);
            if (buffLoc != -1)
            {//近战吸血
                Debug.Log("近战吸血 百分之" + buffList[buffLoc].value);
                setHit_100(buffList[buffLoc].value);
                setOpenEff(EFF9_addHp);
            }

        }
        if (blockHits.Length > 0)
        {//检测玩家身前是否有路障
            BlockBase blockBase;
            // Every object hit on the Block layer has boom called on its BlockBase.
            for (int i = 0; i < blockHits.Length; i++)
            {
                blockBase = blockHits[i].transform.GetComponent<BlockBase>();
                blockBase.boom();

            }
        }

    }

    /// <summary>
    /// Each knife buff is rolled on its own against its chance in BulletData: a chance of 0.25 adds
    /// that buff in about one swing in four.
    /// </summary>
    List<BulletBuff> getKnifeList()
    {
        List<BulletBuff> bBuff_List = new List<BulletBuff>();
        for (int i = 0; i < knifeBuff.Count; i++)
        {
            GunBuff gunBuff = BulletData.knifeBuff[knifeID].gunBuff[i];
            if (UnityEngine.Random.Range(0f, 1f) < gunBuff.random)
            {
                bBuff_List.Add(knifeBuff[i]);
                if(knifeBuff[i].type == BulletType.kill)
                {
                    
                }
            }
        }
        return bBuff_List;
    }

    /// <summary>
    /// Returns the index of the first buff of the given type, or -1 when there is none.
    /// </summary>
    int getBulletBuffHas(List<BulletBuff> Buffs, BulletType type)
    {
        for (int i = 0; i < Buffs.Count; i++)
        {
            if (type == Buffs[i].type)
            {
                Debug.Log("return type=" + type);
                return i;
            }
        }
        return -1;
    }
    Vector3 v3_suck;
    /// <summary>
    /// Pushes the player sideways by powerX units per second: powerX -3 with a frame time of 0.02
    /// moves 0.06 units left.
    /// </summary>
    public void setSuckPosition(float powerX)
    {
        v3_suck.Set(powerX * FrameworkInit.dTime, 0, 0);
        controller.Move(v3_suck);
    }

    /// <summary>
    /// Only changes knifeID and the tutorial or Level003/Level005 override; outside those cases
    /// knifeATK keeps the value initKnifeBuff computed.
    /// </summary>
    public void ChangeKnife(int id) {
        knifeID = id;
        if(GameData.guideProgress < 107 || (SceneManager.GetActiveScene().name == "Level003" || SceneManager.GetActiveScene().name == "Level005"))
        {//初始攻击力
            knifeATK = 99999;
        }
    }
}
