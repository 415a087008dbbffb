using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static partial void level()
        {
            LevelControl lc = levelLayout();
            placeEnemies(lc);
            placeMapPieces(lc);
        }

        // The plain level every Level{chapter}_{n} uses: LevelControl (with the bullet pool and the effects on its object)
        // and its start, end and boss view points, a floor from x -15 to 65 walled at both ends, a one-way platform at x 8-12
        // (top 2), and the level's end at x 60.
        // Other set-ups add their enemies and map pieces to what this returns.
        public static LevelControl levelLayout()
        {
            LevelControl lc = add<LevelControl>("LevelControl");
            Transform root = lc.transform;
            lc.startPoint = lvPart("startPoint", root, Vector3.zero).transform;
            lc.mapEndPoint = lvPart("mapEndPoint", root, new Vector3(60, 0, 0)).transform;
            lc.bossViewPoint = lvPart("bossViewPoint", root, new Vector3(50, 0, 0)).transform;

            BulletManager bullets = lc.gameObject.AddComponent<BulletManager>();
            bullets.bullet = new Playerbullet[8]; // the guns' and pets' icon ids 0-6, and 7 for split bullets
            for (int i = 0; i < bullets.bullet.Length; i++)
            {
                GameObject b = lvPart("bullet" + i, root, Vector3.zero, false);
                b.layer = LayerMask.NameToLayer("Bullet");
                bullets.bullet[i] = b.AddComponent<Playerbullet>();
                lvTrigger(b, Vector3.one * 0.3f);
            }
            EffManager eff = lc.gameObject.AddComponent<EffManager>();
            eff.eff = new GameObject[9];
            eff.propItem = new GameObject[3];
            GameObject missile = lvPart("missile", root, Vector3.zero, false);
            eff.missile = missile.AddComponent<PlayerMissle>();
            lvTrigger(missile, Vector3.one * 0.5f);

            lvSolid("Floor", new Vector3(25, -0.5f, 0), new Vector3(80, 1, 4));
            lvSolid("WallLeft", new Vector3(-15.5f, 5, 0), new Vector3(1, 12, 4));
            lvSolid("WallRight", new Vector3(65.5f, 5, 0), new Vector3(1, 12, 4));
            GameObject platform = lvSolid("Platform", new Vector3(10, 1.75f, 0), new Vector3(4, 0.5f, 4));
            GameObject up = lvPart("up", platform.transform, new Vector3(0, -0.875f, 0));
            up.tag = "OneWayUp";
            lvTrigger(up, new Vector3(4.2f, 1.75f, 4));
            GameObject down = lvPart("down", platform.transform, new Vector3(0, 0.75f, 0));
            down.tag = "OneWayDown";
            lvTrigger(down, new Vector3(4, 1, 4));

            LevelEnd end = add<LevelEnd>("LevelEnd");
            end.transform.position = lc.mapEndPoint.position + Vector3.up * 2;
            lvTrigger(end.gameObject, new Vector3(1, 4, 4));
            return lc;
        }

        static GameObject lvSolid(string name, Vector3 position, Vector3 size)
        {
            var g = new GameObject(name) { tag = "Map", layer = LayerMask.NameToLayer("Map") };
            g.transform.position = position;
            g.AddComponent<BoxCollider>().size = size;
            return g;
        }

        // The level's HUD, added to the level: GameHUD, the guide, the packs and the shop.
        static partial void gameHud()
        {
            GameHUD hud = add<GameHUD>("GameHUD");
            Transform root = hud.transform;
            hud.playerHeadSprite = new Sprite[3];
            hud.playerNameSprite = new Sprite[3];
            hud.itemNum = new Text[3];
            hud.star = new Image[3];
            hud.starTexiao = new GameObject[3];
            hud.choujiangkapai = new Sprite[3];
            hud.choujiangIconSprite = new Sprite[15];
            hud.choujiangItem = new Image[6];
            hud.shibaiItemNum = new Text[3];

            add<GuideControl>("GuideControl", root);
            hudPanels(hud);

            packs(root);

            shop(root);
        }
    }
}
