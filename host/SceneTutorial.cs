using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static GameObject studyCreatePrefab;

        // The tutorial Level001 on the plain layout. Its enemies are the tutorial's own (EnemyStudy, hp by id from
        // enemyStudyHp), so the plain level's enemies and mode pieces stay out. Walking right from x 0: two patrolling
        // enemies (ids 0 and 3) at x 6 and 14; at x 20 the grenade trigger (a tank, id 2, appears 3 ahead); at x 30 the
        // health-pack trigger; at x 40 the support trigger before a strong enemy (id 4) at x 45, whose missiles end the
        // tutorial (won 2 s after the last). Each trigger holds the player until its step is done.
        static partial void tutorial()
        {
            LevelControl lc = levelLayout();
            if (!studyCreatePrefab)
            {
                studyCreatePrefab = Engine.asset(new GameObject("EnemyStudyCreate"));
                EnemyStudyCreate c = studyCreatePrefab.AddComponent<EnemyStudyCreate>();
                c.eff = lvPart("eff", c.transform, Vector3.zero, false);
                c.createEnemyStudy = Engine.asset(studyEnemy(1, 0).gameObject); // the rugby thrower
                c.createTankEnemyStudy = Engine.asset(studyEnemy(2, 0).gameObject); // the tank
            }
            lc.GetComponent<EffManager>().enemyStudyCreate = studyCreatePrefab.GetComponent<EnemyStudyCreate>();

            studyEnemy(0, 6);
            studyEnemy(3, 14);
            studyEnemy(4, 45);
            piece<EnemyStudyFlush>("EnemyStudyFlush0", 20, 2, new Vector3(1, 4, 4), false).talkID = 0;
            piece<GuideShowControl>("GuideShowControl", 30, 2, new Vector3(1, 4, 4), false);
            piece<EnemyStudyFlush>("EnemyStudyFlush4", 40, 2, new Vector3(1, 4, 4), false).talkID = 4;
        }

        // A tutorial enemy facing left: its centre (child 0), a 1 x 2 box tagged Enemy on the Enemy layer, and the
        // attack box its attack01 clip turns on.
        static EnemyStudy studyEnemy(int id, float x)
        {
            var g = new GameObject("EnemyStudy" + id) { tag = "Enemy", layer = LayerMask.NameToLayer("Enemy") };
            g.transform.position = new Vector3(x, 0, 0);
            g.transform.rotation = Quaternion.Euler(0, -90, 0);
            EnemyStudy e = g.AddComponent<EnemyStudy>();
            e.id = id;
            e.centre = lvPart("centre", g.transform, Vector3.up).transform;
            e.anim = g.AddComponent<Animation>();
            BoxCollider box = g.AddComponent<BoxCollider>();
            box.center = Vector3.up;
            box.size = new Vector3(1, 2, 1);
            GameObject atk = lvPart("atkBox", g.transform, new Vector3(0, 1, 0.8f), false);
            atk.AddComponent<EnemyStudyAtkBox>();
            lvTrigger(atk, Vector3.one * 1.5f);
            return e;
        }
    }
}
