/*
 * A spawner: init(id) schedules create half a second later, which instantiates createEnemyStudy at
 * this object's position for id 0 and createTankEnemyStudy for any other id. Start only switches
 * on the eff object.
 */
using UnityEngine;

public class EnemyStudyCreate : MonoBehaviour {

	// Use this for initialization
	void Start () {
        eff.SetActive(true);
	}

    /// <summary>
    /// 0==> 生成远程橄榄球，1==>生成远程坦克敌人
    /// </summary>
    private int id;

    public void init(int id)
    {
        this.id = id;

        // Invoke looks create up by name, and each call to init schedules one more spawn.
        Invoke("create", 0.5f);
    }

    private void create()
    {
        if(id == 0)
        {
            GameObject obj = GameObject.Instantiate(createEnemyStudy);
            obj.transform.position = this.transform.position;
            obj.SetActive(true);
        }
        else
        {
            GameObject obj = GameObject.Instantiate(createTankEnemyStudy);
            obj.transform.position = this.transform.position;
            obj.SetActive(true);
        }
    }

    //远程橄榄球
    public GameObject createEnemyStudy;
    //远程坦克敌人
    public GameObject createTankEnemyStudy;

    public GameObject eff;
}
