using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static GameObject shellPrefab, smallBombPrefab, flyBombPrefab;

        // The plain level's enemies, each by its slot in the enemy tables (slot s has the id 1001 + s): EnemyControl, ground
        // enemies from x 22 on (out of reach at the start; none on the section walls at 20 and 42) and three flyers. The wanted
        // mode adds a wanted enemy to each section, the boss mode the boss.
        static partial void placeEnemies(LevelControl lc)
        {
            add<EnemyControl>("EnemyControl");
            if (!shellPrefab)
            {
                shellPrefab = projectile("shell", 0.3f).gameObject; // the shooter's and the tank's shell
                shellPrefab.AddComponent<EnemySmallBuffet>();
                smallBombPrefab = projectile("smallBomb", 0.6f).gameObject;
                smallBombPrefab.AddComponent<SmallBomb>();
                lvPart("model", smallBombPrefab.transform, Vector3.zero);
                lvPart("boom", smallBombPrefab.transform, Vector3.zero, false);
                flyBombPrefab = projectile("zhaDanFly", 0.5f).gameObject;
                flyBombPrefab.AddComponent<EnemyAtkBox>();
                flyBombPrefab.AddComponent<Rigidbody>();
            }

            int[] ground = { 0, 2, 7, 8, 10, 11, 14, 0, 2, 8 }; // melee 1001, charger 1003, shooter 1008, claw 1009, lobber 1011, tank 1012, thrower 1015
            for (int i = 0; i < ground.Length; i++) groundEnemy(ground[i], 22 + 3 * i + (i < 6 ? 0 : 5));
            if (LevelControl.levelData.type == (int)MapMode.Find3Key)
                foreach (float x in new[] { 12f, 40, 57 }) groundEnemy(0, x).isWanted = true;
            atkBox(flyer<SpecialFly1>(5, new Vector3(30, 3, 0)), "atkBox", false, 0).transform.SetSiblingIndex(1); // it strikes with child 1
            atkBox(flyer<SpecialFly2>(6, new Vector3(50, 1.5f, 0)), "atkBox", true, 0).transform.SetSiblingIndex(0); // and this with child 0
            SpecialFly3 bomber = flyer<SpecialFly3>(12, new Vector3(40, 5, 0));
            lvPart("model", lvPart("Enemy_12@effects_Bomber", bomber.transform, Vector3.zero).transform, Vector3.zero).AddComponent<MeshRenderer>();
            bomber.zhaDanFly = flyBombPrefab;

            if (LevelControl.levelData.type == (int)MapMode.NormalEnd2) placeBoss();
        }

        // The boss at the far end: a 3 x 6 box tagged Enemy, its centre, and the fireball it copies for each attack (hidden,
        // under fireBalls as FireBallFly finds its boss).
        static void placeBoss()
        {
            BossBase boss = add<BossBase>("boss");
            boss.tag = "Enemy";
            boss.gameObject.layer = LayerMask.NameToLayer("Enemy");
            boss.transform.position = new Vector3(56, 0, 0);
            BoxCollider box = boss.gameObject.AddComponent<BoxCollider>();
            (box.center, box.size) = (Vector3.up * 3, new Vector3(3, 6, 2));
            boss.centre = lvPart("centre", boss.transform, Vector3.up * 3).transform;
            Transform ball = projectile("fireBall", 0.8f, lvPart("fireBalls", boss.transform, Vector3.zero).transform);
            boss.fireBall = ball.gameObject;
            ball.gameObject.SetActive(false);
            ball.localPosition = Vector3.up * 3;
            ball.localRotation = Quaternion.Euler(-90, 0, 0); // flies up first
            ball.gameObject.AddComponent<FireBallFly>();
            lvPart("model", ball, Vector3.zero);
            lvPart("trail", ball, Vector3.zero);
            lvPart("boom", ball, Vector3.zero, false);
        }

        // A ground enemy as EnemySmall reads it: a skinned body (child 1), Animation, a 1 x 2 box, gravity, and what its id
        // attacks with.
        static EnemySmall groundEnemy(int slot, float x)
        {
            EnemySmall e = enemyBody<EnemySmall>(slot, new Vector3(x, 0, 0));
            e.transform.GetChild(1).gameObject.AddComponent<SkinnedMeshRenderer>();
            e.gameObject.AddComponent<Animation>();
            e.GetComponent<BoxCollider>().center = Vector3.up;
            e.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
            switch (slot + 1001)
            {
                case 1001: atkBox(e, "Enmey_01@effects_attack", false, 1); break;
                case 1003: atkBox(e, "AtkBox", false, 1); break;
                case 1009: e.clawBox = atkBox(e, "clawBox", true, 1); e.clawBox.enabled = false; break;
                case 1008:
                    lvPart("Bullet", e.transform, Vector3.zero);
                    e.bullet = shellPrefab;
                    break;
                case 1011: // the ball it lobs, put away when it lands
                    e.bullet = projectile("bullet", 0.5f, e.transform).gameObject;
                    e.bullet.SetActive(false);
                    e.bullet.AddComponent<Rigidbody>();
                    e.bullet.AddComponent<EnemyAtkBox>().enemy = e;
                    Engine.empty(e.bullet.GetComponent<EnemyAtkBox>(), "BulletEffect1007");
                    break;
                case 1012:
                    e.gunTank_eff = lvPart("gunTank_eff", e.transform, new Vector3(0, 1, 1), false);
                    e.bulletTank = shellPrefab;
                    break;
                case 1015: e.bullet = smallBombPrefab; break;
            }
            return e;
        }

        // A flyer: no clips, a mesh renderer on itself, no gravity.
        static T flyer<T>(int slot, Vector3 at) where T : EnemySmall
        {
            T e = enemyBody<T>(slot, at);
            e.flyFloor = EnemySmall.FlyFloor.Fly;
            e.gameObject.AddComponent<MeshRenderer>();
            e.GetComponent<Rigidbody>().useGravity = false;
            return e;
        }

        // centre (child 0), body (child 1), a box tagged Enemy on the Enemy layer, a Rigidbody, the canvas with its HP slider.
        static T enemyBody<T>(int slot, Vector3 at) where T : EnemySmall
        {
            var g = new GameObject("Enemy_" + (slot + 1).ToString("00")) { tag = "Enemy", layer = LayerMask.NameToLayer("Enemy") };
            g.transform.position = at;
            g.transform.rotation = Quaternion.Euler(0, 270, 0);
            T e = g.AddComponent<T>();
            e.enemyNumber = slot;
            lvPart("centre", g.transform, Vector3.up);
            lvPart("body", g.transform, Vector3.zero);
            g.AddComponent<BoxCollider>();
            g.AddComponent<Rigidbody>();
            e.canvas = lvPart("canvas", g.transform, new Vector3(0, 2.5f, 0));
            GameObject hp = lvPart("HP", e.canvas.transform, Vector3.zero);
            hp.AddComponent<Slider>();
            lvPart("fill", hp.transform, Vector3.zero).AddComponent<Image>();
            lvPart("Wanted", e.canvas.transform, Vector3.zero, false);
            e.HitEffects = new GameObject[5];
            return e;
        }

        // A box in front of the enemy, at that height, that hurts the player once each time it is on.
        static BoxCollider atkBox(EnemySmall e, string name, bool active, float height)
        {
            Transform box = projectile(name, 1.5f, e.transform);
            box.localPosition = new Vector3(0, height, 0.8f);
            box.gameObject.SetActive(active);
            box.gameObject.AddComponent<EnemyAtkBox>().enemy = e;
            return box.GetComponent<BoxCollider>();
        }

        // A trigger box on the default layer: under parent, or a prefab when none.
        static Transform projectile(string name, float size, Transform parent = null)
        {
            GameObject g = part(name, parent);
            if (parent == null) Engine.asset(g);
            lvTrigger(g, Vector3.one * size);
            return g.transform;
        }
    }
}
