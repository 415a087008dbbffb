/*
 * Runs one pooled small enemy in a Unity level as a state machine that advances every frame.
 * Standby and Patrol look for the player. Attack hands off to an attack routine chosen by id.
 * Rigidity plays a short hit reaction. Death removes the enemy from LevelControl's target list,
 * rolls drops and starts a timer that returns the object to EnemyPool. Init loads stats from
 * EnemyControl's table by enemyNumber and scales hp. Update does nothing while the level is paused
 * or not open, and only runs State while the enemy is within 300 pixels of the screen's sides. Hit
 * is the damage entry point: it applies bullet buffs, subtracts hp, shows numbers, animates the
 * health slider, may force Rigidity or Death, then runs State at once.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemySmall : EnemyBase
{
    /// <summary>
    /// 敌人状态
    /// </summary>
    public enum EnemyState : byte
    {
        /// <summary>
        /// State runs Birth for one call only and moves it straight to Standby; Awake and
        /// ExplodeTimer set Standby directly instead.
        /// </summary>
        Birth,
        Standby,
        Patrol,
        Attack,
        /// <summary>
        /// Death is a passing state: State removes the enemy from the level list, waits for the die
        /// clip, does the kill bookkeeping once and then moves to AlreadyDeath.
        /// </summary>
        Death,
        Rigidity,//给了硬直buff后，受击进入的硬直状态
        AlreadyDeath,//放在EnemyPool里，不放在场景中的
    }

    public enum FlyFloor : byte
    {
        Floor,
        /// <summary>
        /// Fly skips the material lookup in Awake and has an empty branch in the Attack state. On
        /// death it hides a root MeshRenderer, if there is one, instead of child 1.
        /// </summary>
        Fly,
    }

    //----受击效果是否要硬直
    public bool isRigidity;

    /// <summary>
    /// When true, Awake reads no material, the enemy ends itself with Death on reaching attack
    /// range, it hurts the player within 1 unit when it dies, and Hit counts its kill instead of
    /// State.
    /// </summary>
    public bool isDestruction;

    /// <summary>
    /// 飞行统一物体
    /// </summary>
    public FlyFloor flyFloor;
    /// <summary>
    /// 敌人编号
    /// </summary>
    public int enemyNumber;
    /// <summary>
    /// 掉落金币
    /// </summary>
    private GoldDrop gold;

    #region 声明对象
    /// <summary>
    /// 敌人动画对象
    /// </summary>
    public new Animation anim;
    /// <summary>
    /// 敌人状态
    /// </summary>
    public EnemyState enemyState;
    /// <summary>
    /// 敌人Transfomr
    /// </summary>
    protected Transform transform_this;
    /// <summary>
    /// 敌人材质
    /// </summary>
    protected Material material_this;
    /// <summary>
    /// 攻击范围框
    /// </summary>
    protected GameObject atkBox;
    /// <summary>
    /// ui画布
    /// </summary>
    public GameObject canvas;
    /// <summary>
    /// 爆炸特效
    /// </summary>
    public GameObject ExplodeEffects;
    /// <summary>
    /// 死亡效果
    /// </summary>
    public GameObject deathEffect;
    /// <summary>
    /// 攻击特效
    /// </summary>
    public GameObject attackEffect;
    /// <summary>
    /// Second attack effect; only id 1010 turns it on, and Rigidity and Death always turn it off.
    /// </summary>
    public GameObject attackEffect2;
    #endregion

    /// <summary>
    /// 攻击时间计时器
    /// 开始为出生时间
    /// </summary>
    public float atkSpeedTimer;
    /// <summary>
    /// 中心点
    /// </summary>
    protected Vector3 centrePos;
    /// <summary>
    /// 判断是否向右移动
    /// 即，是否朝向右边，移动时对象是哪个朝向
    /// </summary>
    protected bool isPatrolDre;
    /// <summary>
    /// 巡逻距离
    /// </summary>
    public float patrolRange;
    /// <summary>
    /// 状态计时器
    /// </summary>
    private float stateTime;
    /// <summary>
    /// Buff计时器
    /// </summary>
    private float buffTimer;
    /// <summary>
    /// 巡逻时间
    /// </summary>
    private float patrolTime;
    /// <summary>
    /// 待机时间
    /// </summary>
    private float standbyTime;
    /// <summary>
    /// 敌人轴距
    /// </summary>
    protected float axisSize_Y = 3;
    /// <summary>
    /// 是否开始播放死亡动画
    /// </summary>
    private bool isPlayDeathAnim;
    /// <summary>
    /// 血条画布
    /// </summary>
    private GameObject hp_canvas;
    /// <summary>
    /// 血条
    /// </summary>
    private Slider hp_Slider;
    /// <summary>
    /// 判断是否在屏幕内
    /// </summary>
    private bool isScreen;

    /*------------------攻击------------------------ */
    #region 攻击变量
    #region 1004
    public BoxCollider clawBox;
    #endregion
    #region 1005
    /// <summary>
    /// Guard for the 1009 routine in ProgressAttack_2: it goes to 1 when a swing starts and back to
    /// 0 when the attack01 clip has finished, so each cooldown starts only one swing.
    /// </summary>
    private int atk_1004;
    #endregion

    #region 1008
    /// <summary>
    /// Shot timer for the 1008, 1011 and 1012 routines, separate from atkSpeedTimer; AttackState
    /// sets it to 10 so that a shot can be ready on the first Attack frame.
    /// </summary>
    private float attackTimer;
    /// <summary>
    /// 攻击子弹预制体
    /// </summary>
    public GameObject bullet;
    /// <summary>
    /// 子弹生成点
    /// </summary>
    private Transform bulletParent;
    /// <summary>
    /// 子弹特效
    /// </summary>
    public GameObject bulletEffect;
    /// <summary>
    /// Incremented on every ProgressAttack_4 call. Being a byte it wraps from 255 back to 0, and
    /// attackTimer is reset on each call where it reads 0.
    /// </summary>
    private byte count_1008 = 0;
    #endregion

    #region 1013
    /// <summary>
    /// 准备效果1
    /// </summary>
    public GameObject dustTank_eff;
    /// <summary>
    /// 聚集特效
    /// </summary>
    public GameObject gatherTank_eff;
    /// <summary>
    /// 枪特效
    /// </summary>
    public GameObject gunTank_eff;
    /// <summary>
    /// 子弹
    /// </summary>
    public GameObject bulletTank;
    /// <summary>
    /// 子弹特效
    /// </summary>
    public GameObject bulletTank_eff;
    #endregion

    #region 1015
    public bool move;
    /// <summary>
    /// 玩家位置
    /// </summary>
    private Vector3 playerPos;
    /// <summary>
    /// 追踪停留的距离
    /// </summary>
    private float distanceToTarget;
    #endregion
    #endregion

    #region 受击材质颜色
    /// <summary>
    /// 记录材质原本颜色
    /// </summary>
    private Color myColor = Color.white;
    #endregion
    /// <summary>
    /// 扔炸弹计时器
    /// </summary>
    private float timer = 3;
    /// <summary>
    /// 攻击次数记录
    /// 离块炸弹
    /// </summary>
    private int count = -1;
    public Transform zhaDan_perfab;
    private float speed = 8;

    /// <summary>
    /// 敌人受击特效
    /// </summary>
    public GameObject[] HitEffects;

    /// <summary>
    /// 血条扣除比例
    /// </summary>
    private float hpValue;
    /// <summary>
    /// Handle to the running HpEffectIE, so that Hit can stop the old slider animation before
    /// starting one toward the new ratio.
    /// </summary>
    private IEnumerator hpEffect;
    /// <summary>
    /// 血条闪烁判断
    /// </summary>
    private bool isHp = true;

    /// <summary>
    /// 游戏开始时执行
    /// 尽量简单
    /// </summary>
    public void Awake()
    {
        // Starting in Standby makes the first State call begin the idle/patrol cycle.
        enemyState = EnemyState.Standby;
        transform_this = transform;
        anim = GetComponent<Animation>();
        // The centre child is what goes into LevelControl.enemyList and where drops and gold
        // spawn, so it must be found before OnEnable registers it.
        centre = transform_this.Find("centre");

        // Only ground enemies that are not destructible read the SkinnedMeshRenderer on child
        // index 1. Renderer.material hands back a per-renderer instance, so red and blue tints
        // change only this enemy.
        if (isDestruction == false && flyFloor != FlyFloor.Fly)
        {
            material_this = transform_this.GetChild(1).GetComponent<SkinnedMeshRenderer>().material;
        }

        if (!isDestruction && material_this == null && flyFloor != FlyFloor.Fly)
        {
            // Builds a two-digit child name from enemyNumber + 1: enemyNumber 4 gives "Enemy_05"
            // and enemyNumber 11 gives "Enemy_12".
            if (enemyNumber + 1 > 9)
            {
                material_this = transform_this.Find("Enemy_" + (enemyNumber + 1)).GetComponent<Material>();
            }
            else
            {
                material_this = transform_this.Find("Enemy_0" + (enemyNumber + 1)).GetComponent<Material>();
            }
        }

        #region 颜色材质对象
        if (material_this != null)
        {
            // Saves the starting colour so that Colortimer, Ice_IE, OnEnable and Init can undo the
            // hit-red and ice-blue tints.
            myColor = material_this.color;
        }
        #endregion
    }

    /// <summary>
    /// Runs on each activation, including every reuse from the pool, so all per-life state is reset
    /// here.
    /// </summary>
    public void OnEnable()
    {
        // The Contains check stops a second entry, since on the first activation both OnEnable and
        // the later Start try to register centre.
        if (!LevelControl.enemyList.Contains(centre))
        {
            LevelControl.enemyList.Add(centre);
        }

        /// 中心点
        centrePos = transform_this.position;
        // Values ready to attack at once for a reused enemy. On the first activation Start runs
        // after this and Init sets atkSpeedTimer back to atkSpeed.
        atkSpeedTimer = 10f;
        attackTimer = 10f;
        // 1008 starts both timers at 0, so its first shot waits the full interval unless
        // AttackState raises attackTimer.
        if (id == 1008)
        {
            atkSpeedTimer = 0f;
            attackTimer = 0f;
        }

        // The Wanted marker is hidden again by Death's loop over all canvas children, and Death
        // also clears isWanted.
        if (isWanted)
        {
            canvas.transform.Find("Wanted").gameObject.SetActive(true);
        }

        // Resets the health bar to full and green for this life.
        hp_canvas = canvas.transform.Find("HP").gameObject;
        hp_Slider = hp_canvas.GetComponent<Slider>();
        hp_canvas.transform.GetChild(0).GetComponent<Image>().color = Color.green;
        hp_Slider.value = 1;
        // Re-arms the low-health blink in HpEffectIE, which fires only once per life.
        isHp = true;


        /* 死亡动画判断 */
        isPlayDeathAnim = true;

        /* 材质颜色 */
        if (material_this != null) { material_this.color = myColor; }
    }

    /// <summary>
    /// Runs once, after the first OnEnable; reused enemies only go through OnEnable.
    /// </summary>
    public void Start()
    {
        isScreen = true;
        Init();
        // Gold settings shared across all enemies; DeathDrop and the 1014 branch in Hit both read
        // them.
        gold = EnemyControl.Instance.goldDrop;
        ///----敌人攻击判定框----
        ///敌人类型1003、1005和1010的敌人，在攻击时开启攻击判定框，否则不用攻击框
        ///--------------------
        if (id == 1003 || id == 1005 || id==1010)
        {
            // Only ids 1003, 1005 and 1010 look up the AtkBox child. Other ids keep atkBox null,
            // which the Death state checks for; AttackState's 1003 line and ProgressAttack_1 and
            // _3 use it without a check, so those prefabs need that child.
            atkBox = transform_this.Find("AtkBox").gameObject;
        }

        if (!LevelControl.enemyList.Contains(centre))
        {
            LevelControl.enemyList.Add(centre);
        }
    }

    /// <summary>
    /// 出生后执行
    /// </summary>
    public void Init()
    {

        // Init runs from Start, from OnDisable and from Update on any frame where attack is 0.
        // Each run restores full stats and hp from the table entry for enemyNumber.
        EnemyInfo enemyInfo = EnemyControl.Instance.enemyInfo_idiction[enemyNumber];
        name = enemyInfo.name;
        // id comes from the table, so every id-based branch in this class really depends on
        // enemyNumber's entry.
        id = enemyInfo.id;
        attackDis = enemyInfo.attackDis;
        moveSpeed = enemyInfo.moveSpeed;
        // maxMoveSpeed is the base speed that MoveSpeedIE restores and Ice_IE caps at.
        maxMoveSpeed = enemyInfo.moveSpeed;
        hp = enemyInfo.hp;

        if (enemyNumber == 12)
        {
            Debug.Log("enemy12的hp" + hp);
        }

        attack = enemyInfo.attack;
        atkSpeed = enemyInfo.attackSpeed;
        maxHp = enemyInfo.hp;

        heroAddition = EnemyControl.Instance.HeroLevel;

        if (GameData.guanType == 1)
        {
            // Worked example: table hp 200 on guanType 1 with HeroLevel 1.5 gives 300, and
            // PowerAddition 2 below then gives 600. Each cast truncates toward zero.
            hp = (int)(hp * heroAddition);
        }

        // A PowerAddition of 0 is set to 1 on the shared EnemyControl instance, which changes the
        // value for later Init calls too; left at 0 it would make hp 0.
        if (EnemyControl.Instance.PowerAddition == 0)
        {
            Debug.Log("BOSS初始化出错了----------------------------");
            EnemyControl.Instance.PowerAddition = 1;
        }

        hp = (int)(hp * EnemyControl.Instance.PowerAddition);
        // Truncation can reach 0 (hp 1 times 0.5 gives 0). Clamping to 1 keeps a fresh enemy from
        // counting as dead in State's first check.
        if (hp == 0)
        {
            hp = 1;
        }

        // maxHp is set again after scaling, so the slider ratio hp / maxHp starts at exactly 1.
        maxHp = hp;

        /// 中心点
        centrePos = transform_this.position;
        // A full timer lets the first attack start as soon as the enemy is in range.
        atkSpeedTimer = atkSpeed;
        // The int overload of Random.Range excludes its maximum, so patrols last 4, 5 or 6
        // seconds. The float overload gives a standby of 1 to 2.1 seconds.
        patrolTime = Random.Range(4, 7);
        standbyTime = Random.Range(1f, 2.1f);

        if (material_this != null) { material_this.color = myColor; }

        // 特效
        ExplodeEffects.SetActive(false);

        // A patrol range of 1 or less becomes 3 units around centrePos.
        if (patrolRange <= 1)
        {
            patrolRange = 3;
        }
    }

    public void Update()
    {
        // An attack of 0 is taken to mean the stats are not loaded yet. An enemy whose table
        // attack really is 0 would run Init every frame.
        if (attack == 0)
        {
            Init();
        }
        // While paused or not in the Open state, clips are stopped and no state logic runs, so
        // timers driven by Time.deltaTime also stand still.
        if (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            anim.Stop();
            return;
        }
        if (LevelControl.Instance != null)
        {
            // While the player's parachute time is above 0, enemies freeze but their animations
            // keep playing.
            if (LevelControl.Instance.playerObj != null && LevelControl.Instance.playerObj.playerParachuteTime > 0)
            {
                return;
            }
        }
        if (Camera.main != null)
        {
            // Horizontal culling only: with Screen.width 1920, a screen x above 2220 or below -300
            // stops State for this enemy. Its position is worked out twice but is the same both
            // times.
            if (Camera.main.WorldToScreenPoint(transform_this.position).x > Screen.width + 300 || Camera.main.WorldToScreenPoint(transform_this.position).x < -300)
            {
                isScreen = false;
            }
            else
            {
                isScreen = true;
            }
        }
        else
        {
            // With no main camera every enemy counts as on screen.
            isScreen = true;
        }
        if (isScreen)
        {
            State();
        }
    }

    /// <summary>
    /// 敌人状态
    /// 游戏重启需要初始化onTime值
    /// </summary>
    public void State()
    {
        // hp at or below 0 overrides every live state, so damage from any path ends in the Death
        // branch on the next State call.
        if (hp <= 0 && enemyState != EnemyState.AlreadyDeath && enemyState != EnemyState.Death)
        {
            enemyState = EnemyState.Death;
        }
        switch (enemyState)
        {
            case EnemyState.Birth:
                enemyState = EnemyState.Standby;
                break;

            case EnemyState.Standby:
                // 1015 skips patrol by switching to Attack on its first Standby frame. The rest of
                // this case still runs during that frame.
                if (id == 1015)
                {
                    enemyState = EnemyState.Attack;
                }
                // 关闭攻击判定框，待机状态时
                if (clawBox != null)
                {
                    clawBox.enabled = false;
                }

                // 播放待机动画 
                /// anim对象检测
                if (anim != null && anim["idle"] != null)
                {
                    anim.Play("idle");
                }

                // --------------------------------------

                // 攻击
                stateTime += Time.deltaTime;
                // Since standbyTime is 1 to 2.1 seconds, this check only fires when standbyTime is
                // at least 1.5. For example, with 1.8 it runs from 1.5 to 1.8 seconds, then Patrol
                // takes over.
                if (stateTime >= 1.5f)
                {
                    AttackState();
                }

                // 巡逻
                if (stateTime >= standbyTime)
                {
                    // Standby and Patrol share stateTime, and it is reset at each switch between
                    // them.
                    stateTime = 0;
                    enemyState = EnemyState.Patrol;
                }
                break;

            case EnemyState.Patrol:
                if (id == 1015)
                {
                    // 1015 returns at once here, without patrolling or playing a clip.
                    return;
                }
                if (clawBox != null)
                {
                    clawBox.enabled = false;
                }
                // 执行巡逻代码
                PatrolControl();

                // 巡逻时，遇到玩家会自动发起攻击
                AttackState();

                // 播放巡逻动画
                anim.Play("move");

                // 时间到了，切换回待机状态
                stateTime += Time.deltaTime;
                // PatrolControl and AttackState may already have changed enemyState this frame;
                // this timeout only matters if the enemy is still patrolling.
                if (stateTime >= patrolTime)
                {
                    stateTime = 0;
                    enemyState = EnemyState.Standby;
                }
                break;

            case EnemyState.Attack:
                // Both sides of this condition reduce to flyFloor == Floor, so isDestruction does
                // not affect which routine runs; the Fly branch is empty.
                if (flyFloor == FlyFloor.Floor && isDestruction == false || (flyFloor == FlyFloor.Floor && isDestruction == true))
                {
                    // 产生动画，攻击玩家
                    if (id == 1001 || id == 1002 || id == 1005 || id == 1004 || id == 1014)
                    {
                        // ProgressAttack_0 serves several melee ids. An id not listed in this
                        // chain gets no attack logic while in Attack.
                        ProgressAttack_0();
                    }
                    else if (id == 1003)
                    {
                        ProgressAttack_1();
                    }
                    else if (id == 1009)
                    {
                        ProgressAttack_2();
                    }
                    else if (id == 1010)
                    {
                        ProgressAttack_3();
                    }
                    else if (id == 1008)
                    {
                        ProgressAttack_4();
                    }
                    else if (id == 1011)
                    {
                        ProgressAttack_5();
                    }
                    else if (id == 1012)
                    {
                        ProgressAttack_6();
                    }
                    else if (id == 1015)
                    {
                        ProgressAttack_7();
                    }
                }
                else if ((flyFloor == FlyFloor.Fly && isDestruction == false) || (flyFloor == FlyFloor.Fly && isDestruction == true))
                {
                    // 飞行攻击方式
                }
                break;

            case EnemyState.Rigidity:
                // 硬直
                if (attackEffect != null)
                {
                    // Being hit while stunned cancels any visible attack effects.
                    attackEffect.SetActive(false);
                }
                if (attackEffect2 != null)
                {
                    attackEffect2.SetActive(false);
                }

                ///--检测
                if (anim == null || anim["hit"] == null)
                {
                    // Without a "hit" clip the stun ends at once.
                    enemyState = EnemyState.Standby;
                    break;
                }
                ///--播放动画
                if (!anim.IsPlaying("hit"))
                {
                    // The IsPlaying check keeps the clip from restarting on every frame of the
                    // stun.
                    anim.Play("hit");
                    if (id == 1015)
                    {
                        // For 1015 the attackEffect object serves as a 0.5 second hit flash.
                        StartCoroutine(HitEffectIE(attackEffect, 0.5f));
                    }
                }

                // 动画播放0.3秒后进入“普通待机”状态
                if (anim["hit"].time >= 0.3f)
                {
                    // The stun ends once the hit clip is 0.3 seconds in, whatever the clip's
                    // length.
                    enemyState = EnemyState.Standby;
                }
                break;

            case EnemyState.Death:
                // Removal happens on the first death frame, so the enemy stops being a target
                // while the die clip plays.
                if (LevelControl.enemyList.Contains(centre))
                {
                    LevelControl.enemyList.Remove(centre);
                }
                if ((atkBox != null))
                {
                    atkBox.SetActive(false);
                }

                /// anim对象检测
                if (anim != null && anim["die"] != null)
                {
                    // 关闭物体颜色
                    if (material_this != null) { material_this.color = new Color(0.5f, 0.5f, 0.5f, 1); }

                    // 死亡动画播放
                    if (isPlayDeathAnim == true) 
                    {
                        ///只播放一次
                        anim.Play("die");
                        // isPlayDeathAnim makes the die clip and the canvas hide happen once per
                        // life; OnEnable sets it back to true.
                        isPlayDeathAnim = false;
                        for (int i = 0; i < canvas.transform.childCount; i++)
                        {
                            canvas.transform.GetChild(i).gameObject.SetActive(false);
                        }
                    }

                    // While the clip plays, State returns here. The rest of the branch runs on the
                    // first frame after it ends, or at once if there is no die clip.
                    if (anim.IsPlaying("die"))
                    {
                        return;
                    }
                }
                // Changing to AlreadyDeath first means the bookkeeping below runs once per death,
                // since neither State's switch nor Hit acts on AlreadyDeath.
                enemyState = EnemyState.AlreadyDeath;
                if (isDestruction == false) // 破坏物不计算
                {
                    // Destructibles are counted in Hit instead, so each kill is counted exactly
                    // once.
                    LevelControl.Instance.setKillEnemyNum();
                }
                LevelControl.Instance.shakeCamera();
                if (attackEffect != null)
                {
                    attackEffect.SetActive(false);
                }
                if (attackEffect2 != null)
                {
                    attackEffect2.SetActive(false);
                }
                hp_canvas.SetActive(false);

                //-----------------------------------------任务有关
                if (isWanted)
                {
                    // Tells the level that a wanted target died.
                    LevelControl.Instance.setMapKillTarget();
                }
                //-------------------------------------

                for (int i = 0; i < canvas.transform.childCount; i++)
                {
                    canvas.transform.GetChild(i).gameObject.SetActive(false);
                }

                // 常规掉落------------------------------------------------------------------------
                DeathDrop();

                // Disabling the collider stops further hits; ExplodeTimer enables it again before
                // pooling.
                GetComponent<Collider>().enabled = false;
                if (clawBox != null)
                {
                    clawBox.enabled = false;
                }
                ExplodeEffects.SetActive(true);

                deathEffect.SetActive(true);
                // Death starts ExplodeTimer, which later resets the object and deactivates it into
                // the pool.
                Death();
                isHp = true;
                isWanted = false;

                GameRunSetting.setAddKillEnemy();
                // Also done in OnDisable, so RemoveEnemy runs twice per death.
                LevelControl.RemoveEnemy(centre.gameObject);

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 判断是否死亡
    /// </summary>
    /// <returns></returns>
    public override bool IsDeath()
    {
        // Overkill leaves hp negative, which still counts as dead.
        if (hp <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 敌人死亡
    /// </summary>
    private void Death()
    {
        if (isDestruction)
        {
            // A destructible deals its own attack to a player within 1 unit; the value passed to
            // setHit is negative.
            if (playerEnemyDis() <= 1)
            {
                LevelControl.Instance.playerObj.setHit(-(int)attack, 1);
            }
            // Child 1 (the model) is hidden at once, and pooling follows after 1 second for
            // destructibles or 2 seconds otherwise.
            transform_this.GetChild(1).gameObject.SetActive(false);
            StartCoroutine(ExplodeTimer(1f));
        }
        else
        {
            if (attackEffect != null)
            {
                attackEffect.SetActive(false);
            }
            // 减少遍历次数
            if (flyFloor == FlyFloor.Fly && GetComponent<MeshRenderer>() != null)
            {
                GetComponent<MeshRenderer>().enabled = false;
            }
            else
            {
                transform_this.GetChild(1).gameObject.SetActive(false);
            }
            StartCoroutine(ExplodeTimer(2f));
        }
    }

    #region // 死亡掉落

    /// <summary>
    /// Each goodsDrop entry is matched by its name; if this id is in the entry's idArray, one roll
    /// decides the drop. The break means one roll per entry even if the id appears twice.
    /// </summary>
    private void DeathDrop()
    {
        //---------掉落物品----
        List<GoodsDrop> goodsDrop = EnemyControl.Instance.goodsDrop;
        for (int i = 0; i < goodsDrop.Count; i++)
        {
            if (goodsDrop[i].name == "医疗包")
            {
                for (int j = 0; j < goodsDrop[i].idArray.Count; j++)
                {
                    if (id == goodsDrop[i].idArray[j])
                    {
                        // probability is a 0–1 fraction scaled to percent: 0.15 becomes 15, and
                        // Random.Range(0, 100) returns 0..99, so the 15 values 0–14 drop, which is
                        // 15%.
                        float prob = goodsDrop[i].probability * 100;
                        int num = Random.Range(0, 100);
                        if (num < prob)
                        {
                            EffManager.Instance().addPropItem(PropType.item_addHpBox, centre.position);
                        }
                        break;
                    }
                }
            }
            else if (goodsDrop[i].name == "手雷")
            {
                // The entry that spawns item_addGrenades is skipped until guideProgress reaches
                // 107.
                if (GameData.guideProgress < 107)
                {
                    continue;
                }
                for (int j = 0; j < goodsDrop[i].idArray.Count; j++)
                {
                    if (id == goodsDrop[i].idArray[j])
                    {
                        float prob = goodsDrop[i].probability * 100;
                        int num = Random.Range(0, 100);
                        if (num < prob)
                        {
                            EffManager.Instance().addPropItem(PropType.item_addGrenades, centre.position);
                        }
                        break;
                    }
                }
            }
            else if (goodsDrop[i].name == "血瓶")
            {
                for (int j = 0; j < goodsDrop[i].idArray.Count; j++)
                {
                    if (id == goodsDrop[i].idArray[j])
                    {
                        float prob = goodsDrop[i].probability * 100;
                        int num = Random.Range(0, 100);
                        if (num < prob)
                        {
                            EffManager.Instance().addPropItem(PropType.item_addhp, centre.position);
                        }
                        break;
                    }
                }
            }
            else if (goodsDrop[i].name == "弹夹")
            {
                //-------------------子弹

            }
        }
        // gold.probability is compared directly with a 0–99 roll, so it is a percentage, unlike
        // the goods entries; id 1013 always drops gold.
        int goldRoll = Random.Range(0, 100);
        if (goldRoll < gold.probability || id == 1013)
        {
            // The max is made inclusive with +1: minNum 2 and maxNum 4 give 2, 3 or 4. Three coins
            // at unitPrice 5 pay 15, and the coin count is passed along too.
            int money = Random.Range(gold.minNum, gold.maxNum + 1);
            int addgold = money * gold.unitPrice;
            EffManager.Instance().addMoney(addgold, centre.position, money);
        }
    }

    #endregion

    // 外部调用

    /// <summary>
    /// 死亡后的定时器
    /// 用于循环利用怪物
    /// </summary>
    /// <param name="timer"></param>
    /// <returns></returns>
    private IEnumerator ExplodeTimer(float timer)
    {
        // The pause check only wraps the start and end: WaitForSeconds itself keeps counting while
        // LevelControl.isPause is set.
        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        // Gravity stays off for the delay and is turned back on just before deactivation.
        transform_this.GetComponent<Rigidbody>().useGravity = false; // 禁用重力

        yield return new WaitForSeconds(timer);

        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        // 显示对象
        if (flyFloor == FlyFloor.Fly && GetComponent<MeshRenderer>() != null)
        {
            GetComponent<MeshRenderer>().enabled = true;
        }
        // Moves the enemy to the origin and sets Standby before it enters the pool.
        transform_this.position = Vector3.zero;
        enemyState = EnemyState.Standby;

        /* --------------------------------- */
        EnemyPool.Instance.EnemyPush(gameObject); //使用后放回池子
        transform_this.GetChild(1).gameObject.SetActive(true);
        transform_this.GetComponent<Rigidbody>().useGravity = true; // 开启重力
        GetComponent<Collider>().enabled = true;
        ExplodeEffects.SetActive(false);

        deathEffect.SetActive(false);
        gameObject.SetActive(false);
    }

    #region ------------------敌人状态执行代码----------------------------

    #region 以播完动画作为攻击完结时间

    //-------------------------------------------------------------------------
    ///-----*----> 靠近攻击
    ///-----    --> 动画时间有区别，用时间判断不好用，故attackDis距离攻击改为isAttackDis距离
    private void ProgressAttack_0()
    {
        // The cooldown builds up on every Attack frame, whether moving or standing.
        atkSpeedTimer += Time.deltaTime;

        // Standby is chosen when the player is more than 8 units away, the vertical gap is over
        // axisSize_Y, or the enemy is more than 1 unit above the player, unless attack01 is still
        // playing. The rest of this method still runs this frame.
        float dis = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);
        // 离开攻击距离，进入待机状态
        /// 限制攻击范围
        if ((dis > 8f || (Mathf.Abs(LevelControl.Instance.player.position.y - transform_this.position.y) > axisSize_Y
            || transform_this.position.y - LevelControl.Instance.player.position.y > 1)) && !anim.IsPlaying("attack01"))
        {
            enemyState = EnemyState.Standby;
        }

        // 未达到攻击范围(如果在攻击范围外都会执行移动动画和攻击计数)
        if (dis > attackDis && atkSpeedTimer >= atkSpeed - 1 && RayGround() == true)
        {
            // The enemy chases only once the cooldown is within a second of ready: with atkSpeed 3
            // it moves from 2 seconds on. Before that it falls into the else branch and stands
            // facing the player. It also needs ground ahead.
            anim.Play("move");
            JudgePlayerPos();
            // JudgePlayerPos leaves the body at y ±90 degrees, so local forward is +x or −x.
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
        }
        // 到达攻击范围
        else
        {
            // 面向玩家
            JudgePlayerPos();

            // 攻击动画执行
            if (atkSpeedTimer >= atkSpeed && RayGround() == true)
            {
                // A destructible ends itself with Death when it reaches attack range, instead of
                // swinging.
                if (isDestruction == true)
                {
                    enemyState = EnemyState.Death;
                    return;
                }
                anim.Play("attack01");
                // The cooldown restarts at the moment the swing clip starts.
                atkSpeedTimer = 0;

                #region 攻击特效
                GameObject attackEffect_1001 = null;
                if (id == 1001)
                {
                    // 1001 finds its effect child by name on each attack.
                    attackEffect_1001 = transform_this.Find("Enmey_01@effects_attack").gameObject;
                    if (attackEffect_1001 != null)
                    {
                        StartCoroutine(AttackTimer(attackEffect_1001, 0.5f));
                    }
                }
                else if (id == 1005)
                {
                    // 1005 shows its effect after a 0.8 second delay for 0.8 seconds; 1004 shows
                    // it at once for 0.8 seconds.
                    StartCoroutine(AttackTimer(attackEffect, 0.8f, 0.8f));
                }
                else if (id == 1004)
                {
                    // 攻击特效时间1004
                    StartCoroutine(AttackTimer(attackEffect, 0.8f));
                }
                #endregion
            }
            else if (!anim.IsPlaying("attack01"))
            {
                anim.Play("idle");
            }
        }
        // The result is thrown away; the call still runs StandbyState when there is no ground
        // ahead, which leaves Attack if the player is over 8 units away.
        RayGround();
    }

    /// <summary>
    /// 攻击特效计时器
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="time"></param>
    /// <param name="timer">默认为零，有时间要等动画执行到*秒</param>
    /// <returns></returns>
    private IEnumerator AttackTimer(GameObject obj, float time, float timer = 0)
    {
        // The optional delay lines the effect up with a later point in the clip. Each wait is
        // wrapped in pause checks.
        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        yield return new WaitForSeconds(timer);

        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        // A dying enemy never shows the effect, but the object is still hidden at the end.
        if (hp > 0)
        {
            obj.SetActive(true); // 启用攻击特效

        }

        yield return new WaitForSeconds(time);

        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }

        obj.SetActive(false); // 关闭攻击特效
    }

    ///-----*----> 靠近攻击
    ///-----<》---> 加速攻击
    ///-----
    /// 先靠近攻击，后加速攻击
    private void ProgressAttack_1()
    {
        // Charging attack for id 1003: it approaches, then rushes at double speed with AtkBox on.
        float dis = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);
        atkSpeedTimer += Time.deltaTime;
        // 离开攻击距离，进入待机状态
        if (dis > 8f
            || (Mathf.Abs(LevelControl.Instance.player.position.y - transform_this.position.y) > axisSize_Y)
            || transform_this.position.y - LevelControl.Instance.player.position.y > 1)
        {
            // Leaving range hides the box and effect and sets the cooldown to 2, so the next
            // engagement is 2 seconds closer to ready than a fresh start.
            atkBox.SetActive(false);
            atkSpeedTimer = 2f;
            enemyState = EnemyState.Standby;
            attackEffect.SetActive(false); // 关
        }

        // 未达到攻击范围(如果在攻击范围外都会执行移动动画和攻击计数)
        if (dis > attackDis && atkSpeedTimer >= atkSpeed - 1 && RayGround() == true)
        {
            // Same approach rule as ProgressAttack_0: it moves only within 1 second of ready, with
            // ground ahead.
            atkBox.SetActive(false);
            anim.Play("move");
            JudgePlayerPos();
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
            attackEffect.SetActive(false); // 关
        }
        // 进入攻击范围
        else
        {
            if (RayGround() == true)
            {
                // 动画时进入攻击状态
                if (atkSpeedTimer > atkSpeed)
                {
                    // Once the timer passes atkSpeed the charge runs every frame at double speed,
                    // moveSpeed 2 giving 4 units per second, with AtkBox and the effect on.
                    atkBox.SetActive(true);
                    float attackSpeed = moveSpeed + moveSpeed;
                    anim.Play("attack01");
                    if (attackEffect != null)
                    {
                        attackEffect.SetActive(true);
                    }
                    transform_this.Translate(Vector3.forward * Time.deltaTime * attackSpeed, Space.Self);
                    // 如果离开攻击范围则继续移动
                    dis = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);
                    // The charge ends when the enemy overshoots attackDis or the timer reaches 3.5
                    // seconds. The timer goes back to 0 and the enemy turns and takes one more
                    // step.
                    if (dis > attackDis || atkSpeedTimer >= 3.5f)
                    {
                        atkBox.SetActive(false);
                        atkSpeedTimer = 0;
                        JudgePlayerPos();
                        transform_this.Translate(Vector3.forward * Time.deltaTime
                        * attackSpeed, Space.Self);
                        anim.Play("idle");
                        if (attackEffect != null)
                        {
                            attackEffect.SetActive(false);
                        }
                    }
                }
                // 攻击动画执行
                else
                {
                    // Cooldown while in range: box and effect off, idle clip, still facing the
                    // player.
                    atkBox.SetActive(false);
                    // 动画结束
                    if (anim["move"].time >= 0.2f)
                    {
                        anim.Play("idle");
                    }
                    anim.Play("idle");
                    if (attackEffect != null)
                    {
                        attackEffect.SetActive(false);
                    }
                    // 执行代码
                    JudgePlayerPos();
                }
            }

            else
            // 站立时进入攻击待机状态
            {
                // With no ground ahead the cooldown restarts from 0, so a charge never begins at a
                // ledge.
                atkSpeedTimer = 0;
                JudgePlayerPos();
                atkBox.SetActive(false);
                anim.Play("idle");
                if (attackEffect != null)
                {
                    attackEffect.SetActive(false);
                }
                JudgePlayerPos();
            }
        }
    }

    ///-----*----> 靠近攻击
    ///-----<》---> 写实攻击
    ///-----
    /// 敌人攻击模式为 攻击距离短，需要靠近玩家才能攻击
    private void ProgressAttack_2() // 1009
    {
        // Swipe attack for id 1009, using clawBox as the hit area.
        float dis = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);
        // 未达到攻击范围
        if (dis > attackDis && RayGround() && anim.IsPlaying("attack01") == false)
        {
            // Approaching does not touch the timer, and the enemy won't move while attack01 is
            // still playing.
            anim.Play("move");
            JudgePlayerPos();
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
        }
        // 到达攻击范围
        else
        {
            // The cooldown only counts while the player is within attackDis.
            atkSpeedTimer += Time.deltaTime;
            // 当移动状态打断攻击时播放待机动画
            if (anim.IsPlaying("move"))
            {
                anim.Play("idle");
            }

            //--------------------

            if (atkSpeedTimer >= atkSpeed)
            {
                // The guard makes each cooldown start only one swing. The speed change to 0.7
                // happens only when the speed is exactly 1, so it slows the swing.
                if (clawBox.enabled == false && atk_1004 == 0)
                {
                    if (anim["attack01"].speed == 1)
                    {
                        anim["attack01"].speed = 0.7f;
                    }
                    JudgePlayerPos(); // 让敌人zhuan

                    atk_1004++;
                    clawBox.enabled = true; // 启用攻击判定框
                    anim.Play("attack01");
                }

                // Play puts IsPlaying at true at once, so this reset only runs after the clip
                // ends. It returns to Standby with a fresh cooldown and clawBox off.
                if (anim.IsPlaying("attack01") == false)
                {
                    enemyState = EnemyState.Standby;
                    stateTime = 0;
                    clawBox.enabled = false; // 禁用攻击判定框

                    atkSpeedTimer = 0;
                    atk_1004 = 0;
                }
            }
            else if (anim.IsPlaying("attack01") == false)
            {
                anim.Play("idle");
            }
        }
    }

    ///-----*----> 靠近攻击
    ///-----<》---> 加到攻击
    ///-----
    /// 人形炸神实现的攻击方法
    private void ProgressAttack_3() // 1010
    {
        // Area attack for id 1010, using AtkBox and both attack effects.
        float dis = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);

        // By the grouping of the brackets, being over 8 units away always ends the attack, while
        // the two vertical limits apply only when attack01 is not playing.
        if (dis > 8f
            || ((Mathf.Abs(LevelControl.Instance.player.position.y - transform_this.position.y) > axisSize_Y
            || transform_this.position.y - LevelControl.Instance.player.position.y > 1) && anim.IsPlaying("attack01") == false))
        {
            enemyState = EnemyState.Standby;
            atkSpeedTimer = 0;
            if (atkBox.activeSelf) { atkBox.SetActive(false); }
            attackEffect.SetActive(false);
            attackEffect2.SetActive(false);
        }

        // 未达到攻击范围(如果在攻击范围外都会执行移动动画和攻击计数)
        if (dis > attackDis && RayGround() && anim.IsPlaying("attack01") == false)
        {
            // While approaching, the timer is held at 2, so the attack starts atkSpeed − 2 seconds
            // after arrival: 1 second for atkSpeed 3.
            atkSpeedTimer = 2f;
            anim.Play("move");
            JudgePlayerPos();
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
        }
        // 到达攻击范围
        else
        {
            // 攻击动画执行
            atkSpeedTimer += Time.deltaTime;

            //--------------------

            if (atkSpeedTimer >= atkSpeed)
            {
                // The box is switched on, and the enemy turned, only once per attack phase.
                if (atkBox.activeSelf == false)
                {
                    atkBox.SetActive(true); // 启动攻击判定框
                    JudgePlayerPos();       // 让敌人zhuan
                }

                anim.Play("attack01");
                attackEffect.SetActive(true);
                attackEffect2.SetActive(true);
                // 攻击判定框启动计时
                if (atkSpeedTimer >= atkSpeed * 2)
                {
                    // The attack phase covers timer values from atkSpeed to twice atkSpeed: with
                    // atkSpeed 3, about 3 seconds of box time before returning to Standby.
                    atkSpeedTimer = 0;
                    if (atkBox.activeSelf)
                    {
                        atkBox.SetActive(false); // 关闭攻击判定框
                    }
                    stateTime = 0;
                    enemyState = EnemyState.Standby;
                    attackEffect.SetActive(false);
                    attackEffect2.SetActive(false);
                }
            }
            else if (anim.IsPlaying("attack01") == false)
            {
                anim.Play("idle");
            }
        }
        // Only the StandbyState side effect of this call matters.
        RayGround();
    }
    // 攻击判定框的时间比攻击时间长一点

    /// <summary>
    /// 方形炸神攻击方式1 - 发射子弹
    /// 1008
    /// </summary>
    private void ProgressAttack_4()
    {
        // attackTimer is reset whenever the wrapping counter reads 0, which includes the first
        // call.
        if (count_1008 == 0)
        {
            attackTimer = 0;
        }
        count_1008++;
        attackTimer += Time.deltaTime;
        // Gun attack for id 1008; bullets are new copies of the bullet prefab made by the Bullet
        // coroutine.
        float dis = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);

        //  位置判断
        if (dis > 10f
            || (((LevelControl.Instance.player.position.y - transform_this.position.y) > axisSize_Y
            || ((transform_this.position.y - LevelControl.Instance.player.position.y) > 1 // 判断敌人
            && (Mathf.Abs(transform_this.position.x - LevelControl.Instance.player.position.x) > 5)))
            && anim.IsPlaying("attack01") == false && anim.IsPlaying("Attack1") == false && anim.IsPlaying("Attack2") == false))
        {
            // Standby follows if the player is over 10 units away, more than axisSize_Y above, or
            // more than 1 below while over 5 horizontally, with no attack clip playing.
            atkSpeedTimer = 2f;
            enemyState = EnemyState.Standby;
        }

        // 玩家顶部，不下落
        if (transform_this.position.y - LevelControl.Instance.player.position.y > 1)
        {
            // 保证x轴，玩家在敌人坐标左右 5m之内攻击
            if (Mathf.Abs(transform_this.position.x - LevelControl.Instance.player.position.x) < 5)
            {
                // 没有x偏移时攻击
                if (Mathf.Abs(transform_this.position.x - LevelControl.Instance.player.position.x) < 1)
                {
                    // When the enemy is on a ledge within 1 unit of the player on x, it fires
                    // straight down: Bullet with pitch 90 points the spawn's local forward to −y.
                    if (attackTimer >= atkSpeed)
                    {
                        JudgePlayerPos();
                        anim.Play("Attack1");
                        StartCoroutine(Bullet(new Vector3(0, 0.16f, 0.44f), 90));
                        attackTimer = 0;
                    }
                    else if (anim.IsPlaying("Attack1") == false)
                    {
                        anim.Play("idle");
                    }
                }
                // x布局时攻击
                else
                {
                    if (attackTimer >= atkSpeed)
                    {
                        JudgePlayerPos();
                        anim.Play("Attack2");
                        Vector3 LaserDir = LevelControl.Instance.player.position - transform_this.position;
                        // Vector3.Angle gives an unsigned 0–180 angle between the line to the
                        // player and the facing, used as the spawn pitch.
                        StartCoroutine(Bullet(new Vector3(0, 0.15f, 0.826f), Vector3.Angle(LaserDir, transform.forward)));
                        attackTimer = 0;
                    }
                    else if (anim.IsPlaying("Attack2") == false && anim.IsPlaying("Attack1") == false && anim.IsPlaying("attack01") == false)
                    {
                        anim.Play("idle");
                    }
                }
            }
        }
        // At a vertical gap of exactly 1 neither branch runs. Here the enemy walks only when over
        // 10 units away; otherwise it fires attack01 each time attackTimer reaches atkSpeed.
        if (transform_this.position.y - LevelControl.Instance.player.position.y < 1)
        {
            // 追踪玩家
            // 走动
            if (dis > 10f && RayGround() == true && anim.IsPlaying("attack01") == false)
            {
                anim.Play("move");
                JudgePlayerPos();
                transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self); // 前移
            }
            // 攻击判断
            else if (attackTimer >= atkSpeed)
            {
                JudgePlayerPos();
                anim.Play("attack01");
                // No angle is given, so the spawn points keep the default pitch of 0.
                StartCoroutine(Bullet(new Vector3(0, 1.064f, 1.811f)));
                attackTimer = 0;
            }
            // 待机状态
            else if (anim.IsPlaying("Attack2") == false && anim.IsPlaying("Attack1") == false
                && anim.IsPlaying("attack01") == false)
            {
                anim.Play("idle");
            }
        }
    }

    /// <summary>
    /// 攻击方式2，发射坦克
    /// 1013
    /// </summary>
    private void ProgressAttack_6()
    {
        // Ranged attack reached for id 1012; it fires every 1.5 seconds by attackTimer, without
        // using atkSpeed.
        attackTimer += Time.deltaTime;
        float dis = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);
        // 不移动操作
        if (dis > 8f
            || ((Mathf.Abs(LevelControl.Instance.player.position.y - transform_this.position.y) > axisSize_Y
            || transform_this.position.y - LevelControl.Instance.player.position.y > 1) && anim.IsPlaying("attack01") == false))
        {
            // Same leash as ProgressAttack_3, but with the cooldown set to 2.
            atkSpeedTimer = 2f;
            enemyState = EnemyState.Standby;
        }
        // 走动
        if (dis > attackDis && RayGround() == true && anim.IsPlaying("attack01") == false)
        {
            anim.Play("move");
            JudgePlayerPos();
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
        }
        // 攻击
        else if (attackTimer >= 1.5)
        {
            JudgePlayerPos();
            anim.Play("attack01");

            StartCoroutine(Tank());
            attackTimer = 0;
        }
        // 站立
        else if (anim.IsPlaying("attack01") == false)
        {
            anim.Play("idle");
        }
    }

    /// <summary>
    /// Staged shot: the gather effect at 0.2 seconds, the dust and gun effects plus a new
    /// bulletTank copy 0.3 seconds later, then all three effects hidden after another 0.2 seconds,
    /// with pause checks between stages.
    /// </summary>
    private IEnumerator Tank()
    {
        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);

        gatherTank_eff.SetActive(true);

        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.3f);

        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        dustTank_eff.SetActive(true); // 准备段效果
        gunTank_eff.SetActive(true);  // 枪特效
        // The copy is parented to gunTank_eff and placed at its exact origin and orientation.
        GameObject obj = Instantiate(bulletTank);
        obj.transform.parent = gunTank_eff.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        // Passes the copy a reference back to this enemy and the bulletTank_eff object.
        obj.GetComponent<EnemySmallBuffet>().enemy = this;
        obj.GetComponent<EnemySmallBuffet>().BulletEffect1013 = bulletTank_eff;

        yield return new WaitForSeconds(0.2f);

        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        gatherTank_eff.SetActive(false);
        dustTank_eff.SetActive(false);
        gunTank_eff.SetActive(false);
    }

    /// <summary>
    /// 敌人攻击方式，扔炸弹
    /// </summary>
    private void ProgressAttack_7()
    {
        // Bomb throw for id 1015, which never moves in this routine.
        float dis = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);
        // A bomb can be thrown when the player is within 8 units and either on the ground within 1
        // unit vertically, or jumping within 4.
        if (dis < 8f && ((Mathf.Abs(transform_this.position.y - LevelControl.Instance.player.position.y) < 1f && LevelControl.Instance.player.GetComponent<player>().isjump == false)
            || (LevelControl.Instance.player.GetComponent<player>().isjump == true && Mathf.Abs(transform_this.position.y - LevelControl.Instance.player.position.y) < 4f)))
        {
            // timer starts at 3, so the first bomb goes on the first frame that qualifies. Later
            // bombs need more than 2 seconds of frames that qualify; out-of-range frames add
            // nothing.
            timer += Time.deltaTime;
            if (timer > 2f)
            {
                JudgePlayerPos();


                // The "hit" clip doubles as the throw animation.
                anim.Play("hit");

                GameObject obj = Instantiate(bullet);
                obj.transform.position = transform.position;
                obj.GetComponent<SmallBomb>().damage = (int)attack;

                // isLeft is false only when facing about y 90 (+x); any other facing, including
                // 270, gives true.
                obj.GetComponent<SmallBomb>().isLeft = transform.eulerAngles.y > 89 && transform.eulerAngles.y < 91 ? false : true;

                timer = 0;
            }
        }
    }

    /// <summary>
    /// 敌人攻击方式，发射子弹
    /// </summary>
    private void ProgressAttack_5()
    {
        // Lob attack for id 1011. Here bullet is one reused scene object, and its activeSelf tells
        // whether a shot is still in flight.
        attackTimer += Time.deltaTime;
        float dis = Vector3.Distance(transform_this.position, LevelControl.Instance.player.position);
        if (dis > 8f
            || (((LevelControl.Instance.player.position.y - transform_this.position.y) > axisSize_Y
            || ((transform_this.position.y - LevelControl.Instance.player.position.y) > 1
            && (Mathf.Abs(transform_this.position.x - LevelControl.Instance.player.position.x) > 5)))
            && anim.IsPlaying("attack01") == false && anim.IsPlaying("Attack1") == false && bullet.gameObject.activeSelf == false))
        {
            // The leash also waits for the bullet to be inactive, so the enemy stays in Attack
            // while a shot is in the air.
            atkSpeedTimer = 2f;
            enemyState = EnemyState.Standby;
        }

        // On a ledge above the player and within 5 units on x, it fires Attack1 from the low
        // muzzle position.
        if (transform_this.position.y - LevelControl.Instance.player.position.y > 1
            && Mathf.Abs(transform_this.position.x - LevelControl.Instance.player.position.x) < 5)
        {
            // A new shot needs no bullet in flight and more than 2 seconds since the last shot.
            if (bullet.activeSelf == false && attackTimer > 2f)
            {
                if (anim.IsPlaying("Attack1") == false)
                {
                    attackTimer = 0;
                    JudgePlayerPos();
                    anim.Play("Attack1");
                    bullet.transform.localPosition = new Vector3(0, 0.6f, 0.92f);
                    StartCoroutine(ShootIE());
                }
            }
            else if (anim.IsPlaying("Attack1") == false)
            {
                anim.Play("idle");
            }
        }
        else
        {
            if (dis > attackDis && RayGround() && anim.IsPlaying("attack01") == false)
            {
                // The cooldown field is set while approaching, though this routine times shots
                // with attackTimer.
                atkSpeedTimer = 2f;
                anim.Play("move");
                JudgePlayerPos();
                transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
            }
            else
            {
                if (bullet.activeSelf == false && attackTimer > 2f
                    && anim.IsPlaying("attack01") == false && anim.IsPlaying("Attack1") == false)
                {
                    JudgePlayerPos();
                    anim.Play("attack01");
                    // At ground level the shot starts from the higher attack01 muzzle position.
                    bullet.transform.localPosition = new Vector3(0, 2.334f, 0.2049999f);
                    StartCoroutine(ShootIE());
                }
                else if (anim.IsPlaying("attack01") == false)
                {
                    anim.Play("idle");
                }
            }
        }
    }

    /// <summary>
    /// After 0.5 seconds, works out a launch velocity that carries the bullet to the player's
    /// position at that moment in exactly timer (1) seconds.
    /// </summary>
    private IEnumerator ShootIE()
    {
        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);

        #region 追踪玩家
        float timer = 1.0f;
        float x = bullet.transform.position.x;
        float y = bullet.transform.position.y;
        float targetx = LevelControl.Instance.player.position.x;
        float targety = LevelControl.Instance.player.position.y;
        // Facing +x (about y 90), a target behind is clamped to the bullet's own x, giving a
        // vertical lob; facing −x (about 270) clamps the same way.
        if (transform.eulerAngles.y < 91 && transform.eulerAngles.y > 89)
        {
            if (targetx < x)
            {
                targetx = x;
            }
        }
        else if (transform.eulerAngles.y < 271 && transform.eulerAngles.y > 269)
        {
            if (targetx > x)
            {
                targetx = x;
            }
        }
        Vector3 FixedJumpForce = new Vector3(0, 0, 0);
        FixedJumpForce.x = (targetx - x) / timer;
        float gravity = -9.81f;
        // vy = dy / t − t·g / 2 reaches the target height at t: from y 2 to a player at 0, vy = −2
        // + 4.905 = 2.905, and 2 + 2.905 − 4.905 = 0. The arc matches only while physics gravity
        // is 9.81 downward.
        FixedJumpForce.y = ((targety - y) / timer) - (timer * gravity / 2.0f);
        #endregion

        bullet.SetActive(true);
        bullet.GetComponent<Rigidbody>().velocity = FixedJumpForce;
        bullet.GetComponent<Rigidbody>().useGravity = true;

        // Resetting here makes the next interval count from the launch rather than the clip start.
        attackTimer = 0;
    }

    /// <summary>
    /// 敌人发射子弹
    /// </summary>
    /// <param name="jiaodu">发射角度</param>
    /// <returns></returns>
    private IEnumerator Bullet(Vector3 pos, float jiaodu = 0)
    {
        // After 0.2 seconds it fires two bullets, 0.2 seconds apart, flashing bulletEffect for
        // each shot.
        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        // The Bullet child is found again on each call, before the first wait.
        bulletParent = transform_this.Find("Bullet");
        yield return new WaitForSeconds(0.2f);
        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        for (int i = 0; i < 2; i++)
        {
            while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
            {
                yield return null;
            }
            // 子弹特效
            bulletEffect.SetActive(true);

            // 发射子弹
            GameObject obj = Instantiate(bullet);

            // The spawn point is moved and pitched by jiaodu for each shot, and the new bullet is
            // parented to it at zero local pose.
            bulletParent.transform.localRotation = Quaternion.Euler(jiaodu, 0, 0);
            bulletParent.transform.localPosition = pos;
            obj.transform.parent = bulletParent;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            yield return new WaitForSeconds(0.2f);
            bulletEffect.SetActive(false);
        }
    }

    #endregion

    /// <summary>
    /// 向玩家，跟随
    /// </summary>
    protected void JudgePlayerPos()
    {
        // 1011 keeps its facing while its bullet is in flight.
        if ((id == 1011 && bullet.activeSelf) == true)
        {
            return;
        }
        if (LevelControl.Instance.player != null)
        {
            // Player on the left makes the body face −x (y −90). The canvas local rotation makes
            // the two rotations add to 0 or 360 degrees on both sides.
            if (LevelControl.Instance.player.position.x < transform_this.position.x)
            {
                transform_this.rotation = Quaternion.Euler(0, -90, 0);
                if (canvas != null) { canvas.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 90, 0); }
            }
            else
            {
                transform_this.rotation = Quaternion.Euler(0, 90, 0);
                if (canvas != null) { canvas.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 270, 0); }
            }
        }
        else
        {
            // With no player the enemy defaults to facing +x.
            transform_this.rotation = Quaternion.Euler(0, 90, 0);
            if (canvas != null) { canvas.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 270, 0); }
        }
    }

    /// <summary>
    /// 攻击状态判断
    /// </summary>
    private void AttackState()
    {
        // 1003's box is switched off on every idle or patrol check.
        if (id == 1003) { atkBox.SetActive(false); }

        // 1008 进入攻击方式
        if ((id == 1008 || id == 1011) &&
            ((playerEnemyDis() < 8 && RayGround() && Mathf.Abs(transform_this.position.y - LevelControl.Instance.player.position.y) < axisSize_Y
            && transform_this.position.y - LevelControl.Instance.player.position.y < 1) ||
            (Mathf.Abs(transform_this.position.x - LevelControl.Instance.player.position.x) < 5 && (transform_this.position.y - LevelControl.Instance.player.position.y) > 1)))
        {
            // 时间
            attackTimer = 10;
            // 攻击状态
            enemyState = EnemyState.Attack;
        }
        else if (id != 1008 && id != 1011 && playerEnemyDis() < 8 && RayGround()
            && Mathf.Abs(transform_this.position.y - LevelControl.Instance.player.position.y) < axisSize_Y
            && transform_this.position.y - LevelControl.Instance.player.position.y < 1)
        {
            // Other ground enemies engage only a player within 8 units, with ground ahead, inside
            // axisSize_Y vertically, and with the enemy less than 1 unit above.
            enemyState = EnemyState.Attack;
        }

        // 地面距离不计算
        else if (flyFloor == FlyFloor.Fly)
        {
            // Flying enemies get this check only when the branches above fail, and it ignores
            // ground.
            if (playerEnemyDis() < 8 && (Mathf.Abs(transform_this.position.y - LevelControl.Instance.player.position.y) < axisSize_Y))
            {
                enemyState = EnemyState.Attack;
            }
        }
    }

    /// <summary>
    /// 巡逻状态
    /// </summary>
    protected void PatrolControl()
    {
        // Matching centrePos.y to the current height makes the patrol distance purely horizontal.
        centrePos.y = transform_this.position.y;
        float dis = Vector3.Distance(transform_this.position, centrePos);
        // Past the range or at a ledge, the enemy turns back toward centre and drops to Standby.
        // Centre x 10 and range 3 with the enemy at 6.9 gives 3.1 > 3 and x < 10, so it turns to
        // face +x.
        if ((dis > patrolRange || RayGround() == false) && transform_this.position.x < centrePos.x) //则向右移动
        {
            isPatrolDre = false;
            enemyState = EnemyState.Standby;
            stateTime = 0;
        }
        else if ((dis > patrolRange || RayGround() == false) && transform_this.position.x >= centrePos.x)
        {
            isPatrolDre = true;
            enemyState = EnemyState.Standby;
            stateTime = 0;
        }
        if (isPatrolDre)//向右移动
        {
            // isPatrolDre true gives y 270, walking toward −x; false gives 90, toward +x. The step
            // is still taken on the frame Standby was chosen.
            transform_this.localRotation = Quaternion.Euler(0, 270, 0);
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
            canvas.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 90, 0);
        }
        else//朝向右边，向左移动
        {
            transform_this.localRotation = Quaternion.Euler(0, 90, 0);
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);
            canvas.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 270, 0);
        }
    }

    /// <summary>
    /// 待机
    /// </summary>
    private void StandbyState()
    {
        // Called by RayGround when there is no ground ahead; it only leaves Attack, and only if
        // the player is over 8 units away.
        if (enemyState == EnemyState.Attack && playerEnemyDis() > 8)
        {
            enemyState = EnemyState.Standby;
        }
    }

    /// <summary>
    /// 射线，判断怪物在地面
    /// </summary>
    protected bool RayGround()
    {
        RaycastHit hit;
        RaycastHit hitSafe;

        //射线偏移
        Vector3 rayPos = transform_this.position + new Vector3(0, 0.5f, 0);
        // The probe starts 1 unit up and 1 unit ahead along the facing: +x for about y 90, −x for
        // any other facing.
        if (transform_this.eulerAngles.y > 89 && transform_this.eulerAngles.y < 91)
        {
            rayPos = transform_this.position + new Vector3(1, 1, 0);
        }
        else
        {
            rayPos = transform_this.position + new Vector3(-1, 1, 0);
        }

        // Casts 2 units down against the single layer index 11. The hit must then also be on the
        // layer named "Map", so both have to agree for any true result.
        if (Physics.Raycast(rayPos, -Vector3.up, out hit, 2, 1 << 11))
        {
            if (hit.collider.gameObject.layer != LayerMask.NameToLayer("Map"))
            {
                StandbyState();
                return false;
            }
            else
            {
                // A 0.5 unit forward probe on all layers: an object tagged Enemy or Player ahead
                // still counts as passable, while anything else blocks and returns false.
                if (Physics.Raycast(rayPos, transform_this.forward, out hitSafe, 0.5f))
                {
                    if (hitSafe.collider.tag == "Enemy" || hitSafe.collider.tag == "Player")
                    {
                        return true;
                    }
                    return false;
                }
                return true;
            }
        }

        // Nothing below the probe counts as a ledge, so movement stops.
        StandbyState();
        return false;
    }
    #endregion

    #region 扣除血量

    /// <summary>
    /// 玩家命中敌人
    /// </summary>
    /// <param name="attack_out">玩家造成的伤害</param>
    /// <param name="buff">子弹的buff</param>
    public override void Hit(int attack_out, List<BulletBuff> buff = null, EnemyHitType hitType = EnemyHitType.Gun, bool isCritical = false)
    {
        // Hits after death has begun are ignored entirely.
        if (enemyState == EnemyState.AlreadyDeath || enemyState == EnemyState.Death)
        {
            return;
        }

        // Buffs run first: kill sets the damage to the current hp and doubleatk doubles it, and
        // knockback and ice apply now.
        AtkEffect(buff, ref attack_out, hitType);

        // 1014 replaces any incoming damage with maxHp / 50 in integer division (maxHp 120 gives
        // 2, under 50 gives 0) and pays one gold unit per hit.
        if (id == 1014)
        {
            // 造成最大气血的1/50固定伤害。
            attack_out = maxHp /50;
            EffManager.Instance().addMoney(gold.unitPrice, centre.position, 1);
        }

        hp -= attack_out;

        HpNumberEffect(attack_out, buff, isCritical);

        // 检查血量
        if (hp <= 0)
        {
            // everyLevelNum and the sword kill count go up only on the hit that first takes the
            // enemy out of a live state.
            if (enemyState != EnemyState.Death && enemyState != EnemyState.AlreadyDeath)
            {
                EnemyControl.Instance.everyLevelNum++;

                if (isDestruction) { LevelControl.Instance.setKillEnemyNum(); }
                if (hitType == EnemyHitType.Sword) { EnemyControl.Instance.swordKillNum++; }
            }
            enemyState = EnemyState.Death;

            // Running State now starts the death branch this frame, even if Update is culling the
            // enemy off screen.
            State();

            return;
        }
        else
        {
            // The bar stays hidden until the first hit that does not kill.
            if (hp_canvas.activeSelf == false) { hp_canvas.SetActive(true); }
        }

        /// 血条变化
        hpValue = (float)hp / maxHp;
        // Restarting the coroutine makes the slider slide down from its current value to the new
        // ratio.
        if (hpEffect != null) { StopCoroutine(hpEffect); }
        hpEffect = HpEffectIE();
        StartCoroutine(hpEffect);

        // The red flash is skipped while the tint is already red or ice-blue, so a frozen enemy
        // stays blue.
        if (isDestruction == false && material_this != null && material_this.color != Color.red && material_this.color != Color.blue)
        {
            material_this.color = Color.red;
            if (material_this != null)
            {
                StartCoroutine(Colortimer());
            }
        }
        // Rigidity overrides any live state, including an attack in progress, only when isRigidity
        // is set.
        if (isDestruction == false && isRigidity)
        {
            enemyState = EnemyState.Rigidity;
        }

        if (hp <= 0 && enemyState != EnemyState.AlreadyDeath && enemyState != EnemyState.Death)
        {
            enemyState = EnemyState.Death;
            isPatrolDre = !isPatrolDre;
        }

        // State runs at once, so a stun or state change takes effect within the same hit.
        State();
    }

    /// <summary>
    /// 伤害数值
    /// </summary>
    private void HpNumberEffect(int attack ,List<BulletBuff> bulletBuff, bool isCritical)
    {
        // Numbers spawn at the top centre of the collider's bounds.
        Vector3 pos = transform_this.GetComponent<Collider>().bounds.center
            + Vector3.up * transform_this.GetComponent<Collider>().bounds.size.y * 0.5f;

        bool isKill = false;
        if (bulletBuff != null)
        {
            for (int i = 0; i < bulletBuff.Count; i++)
            {
                if (bulletBuff[i].type == BulletType.kill) 
                {
                    isKill = true;
                    break;
                }
            }
        }

        // The first argument picks the style: a kill buff gives 3 with a 0.5 offset, a critical
        // gives 2 at the offset plus 1 at the base point, and a normal hit gives 0.
        if (isKill)
        {
            Vector3 posKill = new Vector3(pos.x + 0.5f, pos.y + 0.5f, pos.z);
            LevelControl.Instance.addHitNum(3, attack, posKill);
        }
        else if (isCritical)
        {
            Vector3 posCr = new Vector3(pos.x + 0.5f, pos.y + 0.5f, pos.z);
            LevelControl.Instance.addHitNum(2, attack, posCr);
            LevelControl.Instance.addHitNum(1, attack, pos);
        }
        else
        {
            LevelControl.Instance.addHitNum(0, attack, pos);
        }
    }

    private IEnumerator HpEffectIE()
    {
        do
        {
            // Lowers the bar by 0.01 per step. From 1.0 to a ratio of 0.7 it takes 31 steps to
            // reach 0.69; the do-while always takes at least one step.
            hp_Slider.value -= 0.01f;

            // Crossing 25% starts the blink coroutine once per life.
            if (hp_Slider.value <= 0.25f && isHp)
            {
                StartCoroutine(HpCanvasIE());
                isHp = false;
            }
            yield return new WaitForSeconds(0.01f);
        } while (hp_Slider.value >= hpValue);
    }

    /// <summary>
    /// 敌人受击效果
    /// </summary>
    /// <param name="buff"></param>
    private void AtkEffect(List<BulletBuff> buff, ref int attack_out, EnemyHitType hitType)
    {
        // A null buff list means no effects and no change to the damage.
        if (buff == null)
        {
            return;
        }

        // Buffs apply in list order, so the order matters: kill then doubleatk gives twice the hp,
        // while doubleatk then kill gives exactly hp.
        for (int i = 0; i < buff.Count; i++)
        {
            // 判断当子弹击中怪物时，怪物产生的效果
            switch (buff[i].type)
            {
                // 击退
                case BulletType.beatback:
                    HitRepel(buff[i], hitType);
                    break;

                // 冰冻
                case BulletType.ice:
                    // Ice does not stack: while the tint is blue, more ice hits do nothing. The
                    // first hit halves moveSpeed, tints blue, slows attack01 to half speed, and
                    // Ice_IE undoes it after the buff's time.
                    if (material_this != null && material_this.color != Color.blue)
                    {
                        moveSpeed = moveSpeed / 2;
                        material_this.color = Color.blue;
                        if (anim != null && anim["attack01"] != null)
                        {
                            anim["attack01"].speed = 0.5f;
                        }
                        StartCoroutine(Ice_IE(buff[i].time));
                    }
                    break;

                case BulletType.fire:
                    break;

                case BulletType.kill:
                    // 一击必杀
                    Debug.Log(1234567);
                    attack_out = hp;
                    break;
                case BulletType.doubleatk:
                    attack_out = attack_out * 2; //双倍攻击
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 击退
    /// </summary>
    private void HitRepel(BulletBuff bulletBuff, EnemyHitType hitType)
    {
        // MoveSpeedIE sets moveSpeed to 0 before its first yield, so the push below then uses only
        // bulletBuff.value.
        if (moveSpeed != 0)
        {
            StartCoroutine(MoveSpeedIE());
        }

        Debug.Log(bulletBuff.value + "----------------------------------------");
        // 远离玩家的方向
        if (transform_this.position.x > LevelControl.Instance.player.position.x)
        {
            // The push is one step along world x away from the player: value 10 at 60 frames per
            // second moves about 0.17 units.
            transform_this.Translate(Vector3.right * (moveSpeed + bulletBuff.value) * Time.deltaTime, Space.World);
        }
        else
        {
            transform_this.Translate(Vector3.left * (moveSpeed + bulletBuff.value) * Time.deltaTime, Space.World);
        }
    }

    /// <summary>
    /// 击退时短暂停止移动
    /// </summary>
    private IEnumerator MoveSpeedIE()
    {
        moveSpeed = 0;
        yield return new WaitForSeconds(0.5f);
        // Restoring to maxMoveSpeed also removes any ice halving that was still in effect.
        moveSpeed = maxMoveSpeed;
    }

    /// <summary>
    /// 子弹特效
    /// </summary>
    private void EnemyHitEffect(EnemyHitType hitType = EnemyHitType.Gun)
    {
        if (isDestruction) { return; }

        switch (hitType)
        {
            case EnemyHitType.Gun:
                if (HitEffects[0].activeSelf == false && hp > 0)
                {
                    StartCoroutine(HitEffectIE(HitEffects[0], 0.5f));
                }
                break;
            case EnemyHitType.Sword:
                if (HitEffects[1].activeSelf == false && hp > 0)
                {
                    StartCoroutine(HitEffectIE(HitEffects[1], 0.5f));
                }
                break;
            case EnemyHitType.Ice:
                if (HitEffects[2].activeSelf == false && hp > 0)
                {
                    StartCoroutine(HitEffectIE(HitEffects[2], 0.5f));
                }
                break;
            case EnemyHitType.Fire:
                if (HitEffects[3].activeSelf == false && hp > 0)
                {
                    StartCoroutine(HitEffectIE(HitEffects[3], 1.5f));
                }
                break;
            case EnemyHitType.Laser:
                if (HitEffects[4].activeSelf == false && hp > 0)
                {
                    StartCoroutine(HitEffectIE(HitEffects[4], 0.4f));
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shows obj for time seconds, with pause checks before showing and before hiding.
    /// </summary>
    private IEnumerator HitEffectIE(GameObject obj, float time)
    {
        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        obj.SetActive(true);
        yield return new WaitForSeconds(time);
        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        obj.SetActive(false);
    }

    private IEnumerator Colortimer()
    {
        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        // The tint goes back to the stored colour after 0.3 seconds.
        yield return new WaitForSeconds(0.3f);
        while (LevelControl.isPause)
        {
            yield return null;
        }
        material_this.color = myColor;
    }

    private IEnumerator Ice_IE(float timer)
    {
        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        yield return new WaitForSeconds(timer);
        while (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
        {
            yield return null;
        }
        material_this.color = myColor;
        // The cap keeps speed from going past the base when knockback has already restored it:
        // min(4 × 2, 4) = 4.
        moveSpeed = System.Math.Min(moveSpeed * 2, maxMoveSpeed);
        if (anim != null && anim["attack01"] != null)
        {
            anim["attack01"].speed = 1;
        }
    }

    protected float playerEnemyDis()
    {
        // With no player the distance is 0, which passes every "< 8" range check.
        if (LevelControl.Instance.player == null)
        {
            return 0;
        }
        return Vector3.Distance(transform.position, LevelControl.Instance.player.position);
    }
    #endregion
    private void OnDisable()
    {
        // Disabling reruns Init, so a pooled enemy comes back with full hp and table stats, and it
        // is removed from the level's enemy tracking.
        Init();
        LevelControl.RemoveEnemy(centre.gameObject);
    }

    private IEnumerator HpCanvasIE()
    {
        // Blinks bar child 0 every half second until the enemy starts dying, then leaves it
        // visible.
        while (enemyState != EnemyState.AlreadyDeath && enemyState != EnemyState.Death)
        {
            hp_canvas.transform.GetChild(0).gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            if (enemyState != EnemyState.AlreadyDeath && enemyState != EnemyState.Death)
            {
                hp_canvas.transform.GetChild(0).gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.5f);
        }
        hp_canvas.transform.GetChild(0).gameObject.SetActive(true);
    }
}
