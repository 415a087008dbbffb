/*
 * A patrolling enemy run by a four-state machine (idle, move, ready-attack, attack) that Update
 * advances each frame until it dies. Start defers setup to the Init coroutine, which waits one
 * frame before reading hp by id, recording the spawn x and adding centre to
 * LevelControl.enemyList. setState plays a state's animation and arms its timer, and updateState
 * counts the timers down with FrameworkInit.dTime and picks the next state from the player's
 * distance and side. Hit lowers hp and marks death, Update waits out the die animation, and
 * LateUpdate deactivates the object and its centre once both isDead and isRemove are set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyStudy : EnemyBase {

    /// <summary>
    /// 状态
    /// </summary>
    private const int State_idle = 0;
    private const int State_Move = 1;
    private const int State_Attack = 2;
    private const int State_ReadyAttack = 3;

    //是否死亡
    private bool isDead = false;

    //倒地后可以移除
    private bool isRemove = false;

    public Animation anim;

    /// <summary>
    /// Upper bounds for the random timers: idle lasts 1 to 3 seconds and move lasts 2 to 4, while
    /// the ready-attack wind-up is always exactly 3 seconds.
    /// </summary>
    private float timeMax_idle = 3f;
    private float timeMax_Move = 4f;
    private float timeMax_Attack = 3f;

    private float time_idle;
    private float time_Move;
    private float time_Attack;

    /// <summary>
    /// Half-width of the patrol around saveOX; with saveOX at 10 the enemy turns around once it
    /// passes 7 or 13.
    /// </summary>
    private float moveLX = 3f;//移动的左右临界值

    private float saveOX;//保存原来的初始位置

    //移动方向
    private int dir = 1;//-1向左，1向右
    /// <summary>
    /// Patrol velocity, set in Init to 3 units per second along x and scaled by FrameworkInit.dTime
    /// when applied; it stays zero until Init has run.
    /// </summary>
    private Vector3 v3Move;

    /// <summary>
    /// Starts at 0 (State_idle) without setState being called, so time_idle is also 0 and a
    /// non-exempt enemy switches to Move on its first updateState.
    /// </summary>
    private int state;//状态

    // Use this for initialization
    void Start()
    {
        // Setup runs as a coroutine so it can wait one frame before reading id, hp and the spawn
        // position.
        StartCoroutine(Init());

    }

    IEnumerator Init()
    {
        yield return null;
        // hp comes from the per-id table in GameData, and maxHp keeps that starting value as full
        // health.
        hp = GameData.enemyStudyHpData[id];
        maxHp = hp;

        isDead = false;

        anim.Play("idle");
        // The spawn x taken here is the fixed centre of the patrol range used by the Move state.
        saveOX = this.transform.position.x;

        LevelControl.enemyList.Add(this.centre);

        v3Move.Set(3f, 0f, 0f);
    }


    //设置状态
    void setState(int NewState)
    {
        state = NewState;
        switch (state)
        {
            case State_idle:
                anim.Play("idle");

                // Idle lasts a random 1 to 3 seconds before the switch to Move.
                time_idle = Random.Range(1f, timeMax_idle);

                break;

            case State_Move:
                anim.Play("move");

                // The integer Random.Range excludes its upper bound, so rm is 0 to 99 and the
                // left/right choice is an even 50/50 split.
                int rm = Random.Range(0, 100);
                time_Move = Random.Range(2f, timeMax_Move);

                if (rm < 50)
                    setDir(-1);
                else
                    setDir(1);


                break;

            case State_Attack:
                anim.Play("attack01");
                Debug.Log("State_Attack");

                break;

            case State_ReadyAttack:
                anim.Play("idle");
                // The wind-up reuses the idle animation and always lasts the full 3 seconds before
                // the attack check.
                time_Attack = timeMax_Attack;

                break;
        }
    }

    void updateState()
    {
        // Without a level controller or a player there is nothing to measure against, so the state
        // machine does not advance.
        if (!LevelControl.Instance)
            return;
        if (LevelControl.Instance.player == null)
            return;

        // dis is only used by the 1.5-unit attack-range checks below.
        float dis = Vector3.Distance(LevelControl.Instance.player.position, this.transform.position);

        switch (state)
        {
            case State_idle:
                // For ids 1, 2 and 4 the idle timer is not counted down, so they never switch to
                // Move from here.
                if (id == 1 || id == 2 || id == 4)
                    return;
                time_idle -= FrameworkInit.dTime;
                if (time_idle <= 0)
                    setState(State_Move);

                break;

            case State_Move:
                // Moves 3 units per second in the facing direction and turns around past saveOX ±
                // moveLX; at dir 1 with saveOX 10, crossing x 13 calls setDir(-1).
                switch (dir)
                {
                    case -1:
                        this.transform.position -= v3Move * FrameworkInit.dTime;
                        if (this.transform.position.x < saveOX - moveLX)
                            setDir(1);

                        break;

                    case 1:
                        this.transform.position += v3Move * FrameworkInit.dTime;
                        if (this.transform.position.x > saveOX + moveLX)
                            setDir(-1);

                        break;
                }

                // When the move timer runs out the enemy returns to idle, but the attack check
                // below can still replace that state in the same frame.
                time_Move -= FrameworkInit.dTime;
                if (time_Move <= 0)
                    setState(State_idle);

                //远程，橄榄球越距离越攻击
                if (id == 1 && dis < 1.5f)
                {
                    // A wind-up starts only when the player is in front: facing left (dir -1)
                    // needs player x ≤ own x, facing right needs player x ≥ own x.
                    if (dir < 0)
                    {
                        if (LevelControl.Instance.player.position.x <= this.transform.position.x)
                        {
                            setState(State_ReadyAttack);
                        }
                    }

                    if (dir > 0)
                    {
                        if (LevelControl.Instance.player.position.x >= this.transform.position.x)
                        {
                            setState(State_ReadyAttack);
                        }
                    }
                }

                break;

            case State_Attack:
                // Once attack01 has finished, a player still within 1.5 units and in front
                // triggers another wind-up; in any other case the enemy goes idle.
                if (!anim.IsPlaying("attack01"))
                {
                    if (dis < 1.5f)
                    {
                        if (dir < 0)
                        {
                            if (LevelControl.Instance.player.position.x <= this.transform.position.x)
                            {
                                setState(State_ReadyAttack);
                            }
                            else
                            {
                                setState(State_idle);
                            }
                        }

                        if (dir > 0)
                        {
                            if (LevelControl.Instance.player.position.x >= this.transform.position.x)
                            {
                                setState(State_ReadyAttack);
                            }
                            else
                            {
                                setState(State_idle);
                            }
                        }
                    }
                    else
                    {
                        setState(State_idle);
                    }
                }

                break;

            case State_ReadyAttack:
                // When the wind-up ends, the same range and facing test decides between attacking
                // and going idle.
                time_Attack -= FrameworkInit.dTime;
                if (time_Attack <= 0)
                {
                    if (dis < 1.5f)
                    {
                        if (dir < 0)
                        {
                            if (LevelControl.Instance.player.position.x <= this.transform.position.x)
                            {
                                setState(State_Attack);
                            }
                            else
                            {
                                setState(State_idle);
                            }
                        }

                        if (dir > 0)
                        {
                            if (LevelControl.Instance.player.position.x >= this.transform.position.x)
                            {
                                setState(State_Attack);
                            }
                            else
                            {
                                setState(State_idle);
                            }
                        }
                    }
                    else
                    {
                        setState(State_idle);
                    }
                }
                break;
        }
    }

    //设置方向
    void setDir(int dir)
    {
        // The stored dir drives both movement and the in-front checks; the y rotation of -90 or 90
        // only turns the model to match.
        this.dir = dir;
        if (dir == -1)
        {
            this.transform.rotation = Quaternion.Euler(0, -90, 0);
        }
        else
        {
            this.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
    }

    //检查是否死亡
    public override bool IsDeath()
    {
        return isDead;
    }

    /// <summary>
    /// Hits after death are ignored. The damage number appears 2 units above centre, hp is clamped
    /// at 0, ids 0 and 1 are flagged for removal at once, and all other ids play die first.
    /// </summary>
    public override void Hit(int attack, List<BulletBuff> buff = null, EnemyHitType hitType = EnemyHitType.Gun, bool isCritical = false)
    {
        if (isDead)
            return;

        hp -= attack;
        LevelControl.Instance.addHitNum(0, attack, (centre.position + Vector3.up * 2f));

        if (hp <= 0)
        {
            hp = 0;
            isDead = true;
            if (id == 0 || id == 1)
            {
                isRemove = true;
            }
            else
            {
                anim.Play("die");
            }

            // The death explosion is spawned at centre for every id as soon as hp reaches 0.
            EffManager.Instance().addEff(EffManager.Eff_enemy_deadBoom, centre.position, 0.5f);
        }
    }

    /// <summary>
    /// Runs after every Update in the frame, so an enemy flagged during Update is hidden in that
    /// same frame, and its centre is hidden along with it.
    /// </summary>
    public void LateUpdate()
    {
        if (isDead && isRemove)
        {
            this.gameObject.SetActive(false);
            this.centre.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (isDead)
        {
            // After the die animation ends, removal is flagged and two explosions spawn;
            // LateUpdate deactivates the object in the same frame, so they spawn once.
            if (!anim.IsPlaying("die"))
            {
                isRemove = true;
                EffManager.Instance().addEff(EffManager.Eff_Boss_deadBoom, centre.position, 0.5f);
                EffManager.Instance().addEff(EffManager.Eff_enemy_deadBoom, centre.position, 0.5f);
            }
        }
        else
        {
            updateState();
        }

    }
}
