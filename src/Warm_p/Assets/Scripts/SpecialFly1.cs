/*
 * An EnemySmall variant that dives at the player once the player comes within 5 units. On the
 * first frame of the dive it faces a point one unit above the player and enables atkBox, then
 * flies straight along that heading at moveSpeed while its collider is on. Within 0.5 units it
 * damages the player and explodes; touching Map also makes it explode. After 10 seconds of flight
 * it is pushed to EnemyPool and destroyed. Update also handles hp ≤ 0 with an explosion, and
 * OnDestroy calls Init and removes the object from LevelControl.
 */
using UnityEngine;

public class SpecialFly1 : EnemySmall
{

    //是否会飞
    public bool isFly;

    //控制敌人飞的次数
    private int countFly;

    //记录飞行时间
    private float atk3Timer;

	// Use this for initialization
	void Start () {
        base.Start();
        // atkBox is the second child; it stays off until the dive begins.
        atkBox =  transform_this.GetChild(1).gameObject;
    }
    void Awake()
    {
        base.Awake();

        // isFly is cleared only here and set once the player is near, so a dive keeps going even
        // if the player moves away.
        isFly = false;
    }

    void OnEnable()
    {
        base.OnEnable();
    }
	
	// Update is called once per frame
	void Update () {

        if (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
            return;

        // Nothing moves while the player's parachute timer is running.
        if (LevelControl.Instance != null && LevelControl.Instance.playerObj!=null && LevelControl.Instance.playerObj.playerParachuteTime>0)
            return;

        if(hp <=0)
        {
            LevelControl.RemoveEnemy(centre.gameObject);
            GetComponent<MeshRenderer>().enabled = false;
            ExplodeEffects.SetActive(true);
      
            Destroy(gameObject, 0.3f);
        }

        if (LevelControl.Instance.player && playerEnemyDis() < 5f)
        {
            isFly = true;
        }

        if (isFly)
        {
             ProgressAttack_3();
        }

    }

    void ProgressAttack_3()
    {
        //朝着玩家 移动并自爆
        if (LevelControl.Instance.player != null)
        {
            atk3Timer += Time.deltaTime;

            // countFly stops the aim step from repeating, so the heading is fixed once and the
            // enemy flies straight instead of homing.
            if (countFly == 0)
            {
                JudgePlayerPos();
                countFly++;

                Vector3 vec = LevelControl.Instance.player.position;
                vec.y++;
                transform_this.LookAt(vec);

                atkBox.SetActive(true);
            }

            // A disabled collider marks the enemy as already exploded, which stops both the
            // movement and any repeat damage.
            if (GetComponent<Collider>().enabled)
            {
                transform_this.Translate(Vector3.forward * moveSpeed * Time.deltaTime, Space.Self);
            }

            if (GetComponent<Collider>().enabled && playerEnemyDis() <= 0.5f)
            {
                LevelControl.Instance.playerObj.setHit(-(int)attack, 1);
                GetComponent<MeshRenderer>().enabled = false;
                ExplodeEffects.SetActive(true);
                LevelControl.RemoveEnemy(centre.gameObject);
                GetComponent<Collider>().enabled = false;
                Destroy(gameObject, 0.5f);
            }

            // 10 seconds of flight without a hit ends the dive.
            if (atk3Timer >= 10)
            {

                EnemyPool.Instance.EnemyPush(gameObject);

                LevelControl.RemoveEnemy(centre.gameObject);

                Destroy(this.gameObject);

            }


        }
    }

    void OnDestroy()
    {
        Init();
        LevelControl.RemoveEnemy(gameObject);
    }

    void OnCollisionEnter(Collision other) {

        if (other.collider.tag == "Map") {
            GetComponent<MeshRenderer>().enabled = false;
            ExplodeEffects.SetActive (true);
            LevelControl.RemoveEnemy(centre.gameObject);
            GetComponent<Collider>().enabled = false;
            Destroy (gameObject, 0.5f);
        }

    }

}
