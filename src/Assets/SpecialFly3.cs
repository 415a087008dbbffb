/*
 * Drives a flying bomber enemy built on EnemySmall, using the base class's transform, hp, speed,
 * patrol centre and range. Each frame Update stops when paused, outside play, dead, during the
 * player's parachute, or more than 300 pixels past either screen edge. Otherwise it patrols unless
 * the player is close and below it, in which case Attack moves it over the player and drops a bomb
 * every 2 seconds. The effect child found in Start is hidden on death and shown again on enable
 * and disable.
 */
using UnityEngine;

public class SpecialFly3 : EnemySmall// 飞行兵-自爆机
{
    /// <summary>
    /// 开火的旁计时器
    /// </summary>
    float attackTimerThis;
    /// <summary>
    /// 子弹预制体
    /// </summary>
    public GameObject zhaDanFly;

    /// <summary>
    /// 影藏物
    /// </summary>
    GameObject yingCang;


    public GameObject BulletEffect1007;

    void Awake()//初始化函数
    {
       base.Awake();//调用父类的方法
    }
    // Use this for initialization
    void Start()
    {
        base.Start();

        // Find returns null when no child has this name, and reading gameObject from it then
        // throws.
        yingCang = transform_this.Find("Enemy_12@effects_Bomber").gameObject;

        material_this = yingCang.transform.GetChild(0).GetComponent<MeshRenderer>().material;
    }

    void OnEnable()
    {
        base.OnEnable();
        // On the first activation OnEnable runs before Start, so the child may not have been found
        // yet.
        if (yingCang != null)
            yingCang.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (LevelControl.isPause || LevelControl.gameState != LevelControl.GameState.gameIng)//暂停或不在游戏中
        {
            return;
        }

        if (hp <= 0)//表示该敌人死掉
        {
            yingCang.SetActive(false);
            return;
        }

        if (LevelControl.Instance != null && LevelControl.Instance.playerObj != null && LevelControl.Instance.playerObj.playerParachuteTime > 0)  //降落伞状态
            return;

        if (UnityEngine.Camera.main != null)
        {
            if (UnityEngine.Camera.main.WorldToScreenPoint(transform_this.position).x > Screen.width+300 || UnityEngine.Camera.main.WorldToScreenPoint(transform_this.position).x < -300)
            {
                return;
            }
        }
        if ( LevelControl.Instance.player != null)//玩家存在的情况下
        {
            // Patrols unless the player is within 10 units, not higher than the enemy and at most
            // 5 below it; for example an enemy at y 8 and a player at y 2 differ by 6, so it
            // patrols.
            if (playerEnemyDis() >= 10 || (LevelControl.Instance.player.position.y > transform_this.position.y || transform_this.position.y - LevelControl.Instance.player.position.y > 5))//敌人不在同一个水平线上的情况下
            {
                PatrolControl();
                return;
            }
        }
        if (LevelControl.Instance.player != null)//玩家在攻击范围内
        {
            Attack();
        }
    }


    void Attack()
    {
        // The timer grows only on frames that reach Attack, including frames spent chasing, so a
        // bomb can drop the moment the enemy lines up.
        attackTimerThis += Time.deltaTime;

        if (Mathf.Abs(transform_this.position.x - LevelControl.Instance.player.position.x) >= 0.5f)
        {
            JudgePlayerPos();//判断玩家是否在该敌人的左边或者是右边
            // Movement is along local forward, so the facing set just before decides the
            // direction.
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);//进行移动
        }
        else if (attackTimerThis >= 2)//判断时间是否大于2  开枪
        {
            GameObject bomb = Instantiate(zhaDanFly, transform_this.position, Quaternion.Euler(0, 90, 0));
            // The bomb prefab must carry an EnemyAtkBox; the owner and the effect are handed to it
            // here.
            bomb.GetComponent<EnemyAtkBox>().enemy = this;
            bomb.GetComponent<EnemyAtkBox>().BulletEffect1007 = BulletEffect1007;
            attackTimerThis = 0;
        }
    }

    /// <summary>
    /// 敌人的巡逻方法  不在地图中间和两边来回巡逻
    /// </summary>
    protected void PatrolControl()
    {
        float lengthThis = Vector3.Distance(transform_this.position, centrePos);      //计算该敌人的位置与中心位置的距离差值

        // Past the patrol range the side of the centre picks the direction: with centre x 0 and
        // range 5, an enemy at x 6 gets isPatrolDre true and turns to 270 degrees. Inside the
        // range the last direction is kept, and since the distance is full 3D, height counts
        // toward it.
        if (lengthThis > patrolRange)        //该敌人的位置与中心位置的距离差值大于最大巡逻范围  控制其在水平左右方向进行巡逻
        {
            //判断该敌人的位置是否大于中心位置 小于 向右巡逻
            if (transform_this.position.x < centrePos.x)
            {
                isPatrolDre = false;
            }
        }

        if (lengthThis > patrolRange)        //该敌人的位置与中心位置的距离差值大于最大巡逻范围  控制其在水平左右方向进行巡逻
        {
            //判断该敌人的位置是否大于中心位置 小于 向右巡逻
            if (transform_this.position.x >= centrePos.x)
            {
                isPatrolDre = true;
            }
        }

        if (isPatrolDre)
        {
            transform_this.localRotation = Quaternion.Euler(0, 270, 0);
            //移动函数枚举
            // Space.World  世界坐标系
            // Space.Self   自身坐标系

            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);//进行移动
            canvas.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 90, 0);
        }
        else
        {
            transform_this.localRotation = Quaternion.Euler(0, 90, 0);
            transform_this.Translate(Vector3.forward * Time.deltaTime * moveSpeed, Space.Self);//进行移动
            canvas.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 270, 0);
        }


    }

    void OnDisable()
    {
        if (yingCang != null)
            yingCang.SetActive(true);

        // Init comes from the base class and runs each time the object is disabled.
        Init();
    }
}
