/*
 * A flying-fish enemy that is turned to y 270 at start. Once the player is within 10 units it
 * moves forward at moveSpeed and schedules its own destruction after 15 seconds. When hp reaches 0
 * it calls State, turns off its collider, mesh and first child, shows the explosion and is
 * destroyed after 0.3 seconds. OnEnable turns the first child back on, and OnDestroy calls Init
 * and removes centre from LevelControl.
 */
using UnityEngine;
using DG.Tweening;



/// <summary>
/// 飞鱼怪物
/// </summary>
public class SpecialFly2 : EnemySmall
{

    // Use this for initialization
    void Start()
    {
        base.Start();

        transform_this.rotation = Quaternion.Euler(0, 270, 0);
    }

    void Awake()
    {
        base.Awake();
    }

    void OnEnable()
    {
        base.OnEnable();

        // The first child is hidden on death, so it is switched back on each time the object is
        // enabled.
        transform_this.GetChild(0).gameObject.SetActive(true);
    }

    // Update is called once per frame
   void Update () {

        if (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
            return;

        // The enemy is frozen while the player's parachute timer is running.
        if (LevelControl.Instance != null && LevelControl.Instance.playerObj != null && LevelControl.Instance.playerObj.playerParachuteTime > 0)
            return;
       if (LevelControl.Instance.player != null && playerEnemyDis() <= 10f)
       {
           transform_this.Translate(Vector3.forward * moveSpeed * Time.deltaTime, Space.Self);
           Destroy(this.gameObject, 15f);
       }

       if (hp <= 0)
       {
           State();
           GetComponent<Collider>().enabled = false;
           GetComponent<MeshRenderer>().enabled = false;
           ExplodeEffects.SetActive(true);

           transform_this.GetChild(0).gameObject.SetActive(false);

           Destroy(gameObject, 0.3f);
       }
    }

    void OnDestroy()
    {
        Init();
        LevelControl.RemoveEnemy(centre.gameObject);
    }
}
