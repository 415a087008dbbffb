using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static GameObject shellPrefab, smallBombPrefab, flyBombPrefab;

        // The plain level's enemies, each by its slot in the enemy tables (the tables give slot s the id 1001 + s): EnemyControl,
        // ground enemies from x 20 on (out of the player's reach at the start), flyers, and an idle boss at the far end whose
        // fireballs wait for its attack. In the wanted mode the first three are wanted. The player walks through enemies.
        static partial void placeEnemies(LevelControl lc)
        {
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Enemy"));
            add<EnemyControl>("EnemyControl");
            int[] ground = { 0, 2, 7, 8, 10, 11, 14, 0, 2, 8 }; // melee 1001, charger 1003, shooter 1008, claw 1009, lobber 1011, tank 1012, bomb thrower 1015
            for (int i = 0; i < ground.Length; i++)
                groundEnemy(ground[i], 20 + 4 * i).isWanted = LevelControl.levelData.type == 3 && i < 3;
            flyer<SpecialFly1>(5, new Vector3(30, 3, 0));
            flyer<SpecialFly2>(6, new Vector3(50, 1.5f, 0));
            SpecialFly3 bomber = flyer<SpecialFly3>(12, new Vector3(40, 5, 0));
            lvPart("Enemy_12@effects_Bomber", bomber.transform, Vector3.zero).AddComponent<MeshRenderer>();
            lvPart("model", bomber.transform.Find("Enemy_12@effects_Bomber"), Vector3.zero).AddComponent<MeshRenderer>();
            bomber.zhaDanFly = flyBombPrefab = flyBombPrefab ? flyBombPrefab : projectile("zhaDanFly", 0.5f).gameObject;
            flyBombPrefab.AddComponent<EnemyAtkBox>();
            flyBombPrefab.AddComponent<Rigidbody>();

            BossBase boss = add<BossBase>("boss");
            boss.transform.position = new Vector3(56, 0, 0);
            boss.attack = new StrategyEnemy().BossStrategy()[GameData.zhangID].attack;
            Transform fire = lvPart("fireBalls", boss.transform, Vector3.zero, false).transform;
            Transform ball = projectile("fireBall", 0.8f, fire);
            ball.localPosition = Vector3.up * 3;
            ball.localRotation = Quaternion.Euler(-90, 0, 0); // flies up first
            ball.gameObject.AddComponent<FireBallFly>();
            lvPart("trail", ball, Vector3.zero);
            lvPart("boom", ball, Vector3.zero, false);
        }

        // A ground enemy as EnemySmall reads it: centre (child 0), body with its skinned mesh (child 1), Animation, a 1 x 2 box
        // tagged Enemy on the Enemy layer, a Rigidbody, the HP canvas, and what its id attacks with.
        static EnemySmall groundEnemy(int slot, float x)
        {
            EnemySmall e = enemyBody<EnemySmall>(slot, new Vector3(x, 0, 0));
            lvPart("body", e.transform, Vector3.zero).AddComponent<SkinnedMeshRenderer>();
            e.gameObject.AddComponent<Animation>();
            e.GetComponent<BoxCollider>().center = Vector3.up;
            e.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
            switch (slot + 1001)
            {
                case 1001: atkBox(e, "Enmey_01@effects_attack", false); break;
                case 1003: atkBox(e, "AtkBox", false); break;
                case 1009: e.clawBox = atkBox(e, "clawBox", true); e.clawBox.enabled = false; break;
                case 1008:
                    lvPart("Bullet", e.transform, Vector3.zero);
                    e.bullet = shellPrefab = shellPrefab ? shellPrefab : shell();
                    break;
                case 1011:
                    Transform ball = projectile("bullet", 0.5f, e.transform);
                    ball.gameObject.SetActive(false);
                    ball.gameObject.AddComponent<Rigidbody>();
                    Engine.empty(ball.gameObject.AddComponent<EnemyAtkBox>(), "BulletEffect1007");
                    ball.GetComponent<EnemyAtkBox>().enemy = e;
                    e.bullet = ball.gameObject;
                    break;
                case 1012:
                    e.gunTank_eff = lvPart("gunTank_eff", e.transform, new Vector3(0, 1, 1), false);
                    e.bulletTank = shellPrefab = shellPrefab ? shellPrefab : shell();
                    break;
                case 1015:
                    if (!smallBombPrefab)
                    {
                        smallBombPrefab = Engine.asset(projectile("smallBomb", 0.6f).gameObject);
                        smallBombPrefab.AddComponent<SmallBomb>();
                        lvPart("model", smallBombPrefab.transform, Vector3.zero);
                        lvPart("boom", smallBombPrefab.transform, Vector3.zero, false);
                    }
                    e.bullet = smallBombPrefab;
                    break;
            }
            return e;
        }

        // A flyer: no clips, a mesh renderer on itself, no gravity; SpecialFly1 strikes with child 1, SpecialFly2 with child 0.
        static T flyer<T>(int slot, Vector3 at) where T : EnemySmall
        {
            T e = enemyBody<T>(slot, at);
            e.flyFloor = EnemySmall.FlyFloor.Fly;
            e.gameObject.AddComponent<MeshRenderer>();
            e.GetComponent<Rigidbody>().useGravity = false;
            if (e is SpecialFly1) atkBox(e, "atkBox", false).transform.SetSiblingIndex(1);
            if (e is SpecialFly2) atkBox(e, "atkBox", true).transform.SetSiblingIndex(0);
            return e;
        }

        static T enemyBody<T>(int slot, Vector3 at) where T : EnemySmall
        {
            var g = new GameObject("Enemy_" + (slot + 1).ToString("00")) { tag = "Enemy", layer = LayerMask.NameToLayer("Enemy") };
            g.transform.position = at;
            g.transform.rotation = Quaternion.Euler(0, 270, 0);
            T e = g.AddComponent<T>();
            e.enemyNumber = slot;
            lvPart("centre", g.transform, Vector3.up);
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

        // A melee box in front of the enemy that hurts the player while it is on.
        static BoxCollider atkBox(EnemySmall e, string name, bool active)
        {
            Transform box = projectile(name, 1.5f, e.transform);
            box.localPosition = new Vector3(0, 1, 0.8f);
            box.gameObject.SetActive(active);
            box.gameObject.AddComponent<EnemyAtkBox>().enemy = e;
            return box.GetComponent<BoxCollider>();
        }

        // The shooter's and the tank's shell: flies along its own forward.
        static GameObject shell()
        {
            GameObject s = Engine.asset(projectile("shell", 0.3f).gameObject);
            s.AddComponent<EnemySmallBuffet>();
            return s;
        }

        // An object with a trigger box on the default layer (under parent, or a prefab when none).
        static Transform projectile(string name, float size, Transform parent = null)
        {
            var g = new GameObject(name);
            if (parent == null) Engine.asset(g);
            else g.transform.SetParent(parent, false);
            lvTrigger(g, Vector3.one * size);
            return g.transform;
        }
    }
}
