using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        // The map pieces of a level, along the floor of the plain layout, by its objective mode (LevelData.type):
        // every level: camera stops at both ends (x -15..-6 holds the camera on the left, x 55..65 on the right);
        // chests (1) and wanted (3): walls at x 20 and 42 cut it into three sections, a door before each wall leads on,
        //   the HUD's arrow points at the section's chest (1) or wanted enemy (3);
        // survive (2): a mine at x -4, TNT at x 5, spikes at x 15;
        // reach the end (4): a crate at x 4, a block at x 15, the treasure at x 17, a hole at x 19, a lift between x -7 and -13;
        // boss (5): a camera zone at x 20-24 showing the arena, the boss zone at x 40.
        static partial void placeMapPieces(LevelControl lc)
        {
            foreach (Playerbullet b in lc.GetComponent<BulletManager>().bullet) b.tag = "Bullet"; // what sets off TNT and breaks crates
            cameraStop(StopType.StopLeft, -10.5f, 9);
            cameraStop(StopType.StopRight, 60, 10);
            switch (LevelControl.levelData.type)
            {
                case (int)MapMode.FindKey:
                case (int)MapMode.Find3Key:
                    for (int s = 0; s < 2; s++)
                    {
                        float wall = s == 0 ? 20 : 42;
                        lvSolid("SectionWall", new Vector3(wall, 5, 0), new Vector3(1, 12, 4));
                        ChuanSong door = piece<ChuanSong>("door", wall - 3, 1.5f, new Vector3(1, 3, 4), false);
                        door.targetPonit = new GameObject("doorTarget").transform;
                        door.targetPonit.position = new Vector3(wall + 3, 0, 0);
                    }
                    if (LevelControl.levelData.type == (int)MapMode.FindKey)
                        foreach (float x in new[] { 7f, 30, 55 })
                            lc.targetList.Add(piece<MapBaoxiangControl>("chest", x, 0.5f, Vector3.one, false).transform);
                    else
                        lc.targetList.AddRange(Object.FindObjectsOfType<EnemyBase>().Where(e => e.isWanted)
                            .Select(e => e.transform).OrderBy(t => t.position.x));
                    break;
                case (int)MapMode.QuDiShaShou2:
                    add<MapBoomControl>("mine").transform.position = new Vector3(-4, 0, 0);
                    piece<TntControl>("tnt", 5, 0.75f, new Vector3(1, 1.5f, 4));
                    piece<MapSpikeControl>("spikes", 15, 0.25f, new Vector3(2, 0.5f, 4), false);
                    break;
                case (int)MapMode.NormalEnd:
                    piece<MapMuxiangControl>("crate", 4, 0.75f, new Vector3(1, 1.5f, 4));
                    BlockControl block = piece<BlockControl>("block", 15, 1.5f, new Vector3(1, 3, 4));
                    block.tag = "Enemy"; // bullets hurt what is tagged Enemy, and a block by its BlockControl
                    piece<Treasure>("treasure", 17, 0.5f, Vector3.one, false);
                    piece<MapHole>("hole", 19, 0.25f, new Vector3(1.5f, 0.5f, 4), false).newLifePoint = lvPart("newLifePoint", lc.transform, new Vector3(16, 0, 0)).transform;
                    LiftControl lift = piece<LiftControl>("lift", -7, 0.25f, new Vector3(3, 2, 4), false);
                    lift.GetComponent<BoxCollider>().center = new Vector3(0, 0.75f, 0);
                    lvSolid("deck", lift.transform.position, new Vector3(3, 0.5f, 4)).transform.SetParent(lift.transform);
                    lift.point_A = lvPart("point_A", lc.transform, new Vector3(-7, 0.25f, 0)).transform;
                    lift.point_B = lvPart("point_B", lc.transform, new Vector3(-13, 0.25f, 0)).transform;
                    break;
                case (int)MapMode.NormalEnd2:
                    CameraMoveToTarget show = piece<CameraMoveToTarget>("cameraToArena", 22, 10, new Vector3(4, 24, 4), false);
                    show.targetPoint = lvPart("arenaView", lc.transform, new Vector3(30, 5, -14)).transform;
                    piece<MapBossZoneControl>("bossZone", 40, 5, new Vector3(1, 12, 4), false);
                    break;
            }
        }

        // A piece at (x, y): a solid box on the Block layer that bullets stop at (tag Map), or a trigger.
        static T piece<T>(string name, float x, float y, Vector3 size, bool solid = true) where T : Component
        {
            T c = add<T>(name);
            c.transform.position = new Vector3(x, y, 0);
            if (!solid) lvTrigger(c.gameObject, size);
            else
            {
                c.gameObject.tag = "Map";
                c.gameObject.layer = LayerMask.NameToLayer("Block");
                c.gameObject.AddComponent<BoxCollider>().size = size;
            }
            return c;
        }

        static void cameraStop(StopType type, float x, float width) => piece<CameraStop>("cameraStop", x, 10, new Vector3(width, 24, 4), false).type = type;

        // The HUD's arrow (GameHUD.jiantou, shown in the chest and wanted modes), which ArrawControl points at the section's target,
        // and the panels the win, the loss, the pause, the gold grab, the card lottery and the boss keep hidden until they open.
        static void hudPanels(GameHUD hud)
        {
            Transform root = hud.transform;
            hud.jiantou = add<ArrawControl>("jiantou", root).gameObject;
            GameObject hidden(string name) => lvPart(name, root, Vector3.zero, false);
            hud.winPanel = hidden("winPanel");
            hud.winObj = hidden("winObj").transform;
            hud.star = new[] { 0, 1, 2 }.Select(i => hidden("star" + i).AddComponent<Image>()).ToArray();
            hud.losePanel = hidden("losePanel");
            hud.loseObj = hidden("loseObj").transform;
            hud.fuhuoPanel = hidden("fuhuoPanel");
            hud.pausePanel = hidden("pausePanel");
            hud.goldPanel = hidden("goldPanel");
            hud.choujiangPanel = hidden("choujiangPanel");
            hud.quanbugoumai = hidden("quanbugoumai");
            hud.bossHpImage = hidden("bossHpImage");
            hud.jinggao = hidden("jinggao");
            hud.FrontBack = hidden("FrontBack");
        }
    }
}
