using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        // The prefabs a level instantiates, kept by FrameworkInit and MyCommon: the camera (child 0 the Camera, one background
        // child per chapter), the world canvas for hit numbers, a player per hero, a pet per id, the hit numbers and the
        // critical popups, a middle (parallax) layer per chapter.
        static partial void levelPrefabs(FrameworkInit fw, MyCommon common)
        {
            fw.gameCamera = Engine.asset(new GameObject("gameCamera"));
            GameObject camera = lvPart("Camera", fw.gameCamera.transform, Vector3.zero);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            for (int z = 0; z < 4; z++) lvPart("background" + z, camera.transform, new Vector3(0, 0, 30), false);

            fw.gameWorldCanvas = Engine.asset(new GameObject("gameWorldCanvas"));
            fw.gameWorldCanvas.AddComponent<Canvas>();

            // The tables are read after this set-up: 3 heroes (Pifu), 3 pets (liaoJiMaker), 3 knives (Jinzhan), 7 guns (gunMakers).
            fw.player = new GameObject[3];
            for (int i = 0; i < fw.player.Length; i++) fw.player[i] = playerPrefab(i);
            fw.liaoJi = new GameObject[3];
            for (int i = 0; i < fw.liaoJi.Length; i++) fw.liaoJi[i] = petPrefab(i);

            fw.hitNum1 = hitNumPrefab("hitNum1");
            fw.hitNum2 = hitNumPrefab("hitNum2");
            fw.hitBaoji = Engine.asset(new GameObject("hitBaoji"));
            fw.hitBaoji.AddComponent<Image>();
            fw.hitBisha = Engine.asset(new GameObject("hitBisha"));
            fw.hitBisha.AddComponent<Image>();

            common.middileMap = new GameObject[4];
            for (int z = 0; z < 4; z++)
            {
                common.middileMap[z] = Engine.asset(new GameObject("middileMap" + z));
                common.middileMap[z].AddComponent<LevelMiddle>().endPoint = lvPart("endPoint", common.middileMap[z].transform, new Vector3(30, 0, 0)).transform;
            }
        }

        static GameObject hitNumPrefab(string name)
        {
            GameObject g = Engine.asset(new GameObject(name));
            g.AddComponent<Text>();
            g.AddComponent<HitNumControl>();
            g.AddComponent<Animator>().addEvent("", 1, "destroy"); // its clip rises for a second and ends in destroy
            return g;
        }

        // A hero: looks along +z of its own space, turned to face right; a 1 x 2 controller standing on its feet,
        // the guns in gun_action[1] by GameRunSetting.gunReadyData (gun_action[0] holds the pose it starts in).
        static GameObject playerPrefab(int hero)
        {
            GameObject g = Engine.asset(new GameObject("player" + hero) { tag = "Player", layer = LayerMask.NameToLayer("Player") });
            Transform t = g.transform;
            t.rotation = Quaternion.Euler(0, 90, 0); // facing right, as moveState starts
            player p = g.AddComponent<player>();
            CharacterController cc = g.AddComponent<CharacterController>();
            cc.center = new Vector3(0, 1, 0);
            p.controller = p.capsule = cc;
            p.collider = cc;
            p.box = g.AddComponent<BoxCollider>();
            p.box.isTrigger = true;
            p.box.center = cc.center;
            p.box.size = new Vector3(1, 2, 1);
            p.animator = g.AddComponent<Animator>();
            // The clips' events: a knife swing (0.75 s, again while the knife is held) hits at 0.3 s; the reload clip starts the
            // reload of the gun in hand.
            p.animator.addEvent("knife", 0.3f, "setKnifeAttack", 0.75f);
            p.animator.addEvent("crouchKnife", 0.3f, "setKnifeAttack", 0.75f);
            p.animator.addEvent("reload", 0.1f, "gunReload");
            p.runtimeAnimator = new RuntimeAnimatorController[2];
            p.playerCentre = lvPart("centre", t, new Vector3(0, 1, 0)).transform;
            p.moveSplitBox = new Vector3(2, 2, 2);
            p.playerAxisObj = lvPart("axis", t, new Vector3(0, 1.2f, 1)).transform;
            p.petPoint = new[] { lvPart("petPoint0", t, new Vector3(0.4f, 2.2f, 0)), lvPart("petPoint1", t, new Vector3(-0.4f, 2.2f, 0)),
                                 lvPart("petPoint2", t, new Vector3(0, 2.5f, -1.2f)) };
            p.allEff = lvParts("eff", 10, t);
            p.allKnifeEff = lvParts("knifeEff", 3, t);
            p.allKnifeObj = lvParts("knife", 3, t);
            p.gun_action = new GunAction4Index[2];
            for (int a = 0; a < 2; a++)
            {
                GunAction4Index ga = p.gun_action[a] = lvPart("gun_action" + a, t, new Vector3(0, 1.2f, 0.3f)).AddComponent<GunAction4Index>();
                ga.fireLookAt = lvPart("fireLookAt", ga.transform, new Vector3(0, 0, 0.7f)).transform;
                ga.allGun = new GameObject[a == 0 ? 1 : 7];
                for (int i = 0; i < ga.allGun.Length; i++) ga.allGun[i] = gunPart(i, ga.transform);
            }

            GameObject grenade = lvPart("throwGrenades", t, new Vector3(0, 1.4f, 0.6f), false);
            grenade.layer = LayerMask.NameToLayer("Bullet");
            p.throwGrenades = grenade.AddComponent<Throw_Grenades>();
            lvTrigger(grenade, Vector3.one * 0.3f);
            p.throwGrenades.hitBox = lvPart("hitBox", grenade.transform, Vector3.zero, false);
            p.throwGrenades.hitBox.AddComponent<Throw_GrenadesHit>();
            lvTrigger(p.throwGrenades.hitBox, Vector3.one * 5);

            p.canvas = lvPart("reloadCanvas", t, new Vector3(0, 2.6f, 0), false).AddComponent<Canvas>();
            p.reload = lvPart("reload", p.canvas.transform, Vector3.zero).AddComponent<Image>();
            return g;
        }

        // A gun: its BulletMaker shoots from firePoint (turned so the bullet's own axis lies along the level); the flame gun (1)
        // burns what is in its flame box, the laser gun (6) what is in its beam; the others have neither.
        static GameObject gunPart(int id, Transform parent)
        {
            GameObject gun = lvPart("gun" + id, parent, Vector3.zero, false);
            BulletMaker bm = gun.AddComponent<BulletMaker>();
            bm.gunID = id;
            bm.firePoint = lvPart("firePoint", gun.transform, new Vector3(0, 0, 0.7f));
            bm.firePoint.transform.localRotation = Quaternion.Euler(0, -90, 0);
            if (id == 1)
            {
                bm.fireGun = lvPart("fireGun", gun.transform, new Vector3(0, 0, 0.7f)).AddComponent<ParticleSystem>();
                bm.bullet_f = lvPart("flame", gun.transform, new Vector3(0, 0, 2), false).AddComponent<bullet_Fire>();
                lvTrigger(bm.bullet_f.gameObject, new Vector3(1, 1, 2.6f));
            }
            else Engine.empty(bm, "fireGun");
            if (id == 6)
            {
                bm.LaserGun = lvPart("laser", gun.transform, new Vector3(0, 0, 5.7f), false);
                bm.LaserGun.AddComponent<bullet_laser>();
                lvTrigger(bm.LaserGun, new Vector3(0.4f, 0.4f, 10));
            }
            else Engine.empty(bm, "LaserGun");
            return gun;
        }

        // A pet by its liaoJiMaker id: 0 raises the attack, 1 heals, 2 flies beside the player and burns what is in its flame.
        static GameObject petPrefab(int id)
        {
            GameObject g = Engine.asset(new GameObject("liaoJi" + id) { layer = LayerMask.NameToLayer("Pet") });
            LiaoJiBulletMaker m = g.AddComponent<LiaoJiBulletMaker>();
            m.gunID = id;
            m.gunType = id == 0 ? BulletType.addAtk : id == 1 ? BulletType.addHp : BulletType.fire;
            m.firePoint = lvPart("firePoint", g.transform, new Vector3(0.5f, 0, 0));
            if (id == 2)
            {
                m.fireGun = lvPart("fireGun", g.transform, new Vector3(0.5f, 0, 0)).AddComponent<ParticleSystem>();
                GameObject flame = lvPart("flame", g.transform, new Vector3(2, -1, 0));
                flame.AddComponent<bullet_Fire>().fireType = BulletFireType.liaoJi;
                lvTrigger(flame, new Vector3(3, 2, 1));
            }
            else Engine.empty(m, "fireGun");
            return g;
        }

        static GameObject lvPart(string name, Transform parent, Vector3 localPosition, bool active = true)
        {
            GameObject g = part(name, parent, active);
            g.layer = parent.gameObject.layer;
            g.transform.localPosition = localPosition;
            return g;
        }

        static GameObject[] lvParts(string name, int count, Transform parent)
        {
            var all = new GameObject[count];
            for (int i = 0; i < count; i++) all[i] = lvPart(name + i, parent, Vector3.zero, false);
            return all;
        }

        static BoxCollider lvTrigger(GameObject g, Vector3 size)
        {
            BoxCollider box = g.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = size;
            return box;
        }
    }
}
