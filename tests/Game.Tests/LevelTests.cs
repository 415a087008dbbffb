using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class LevelTests
{
    readonly ITestOutputHelper o;
    public LevelTests(ITestOutputHelper o) { this.o = o; }

    static void enter(int guan = 0, int hero = 0, int[] guns = null, int pet = -1)
    {
        Play.start();
        GameData.guideProgress = 112;
        GameData.guanID = guan;
        GameData.zhangID = guan / 12;
        LevelControl.levelData = GameData.levelData[guan];
        GameRunSetting.Rest();
        GameRunSetting.setGameMode(GameMode.GameNormal);
        GameRunSetting.setPlayer(hero, 0, 0, 0, guns ?? new[] { 0 });
        GameRunSetting.setpet(pet, 0);
        LoadLevel.loadLevel("Level" + guan / 12 + "_" + guan % 12);
        Play.run("wait 2");
    }

    public class Dummy : EnemyStudy
    {
        public System.Collections.Generic.List<string> hits = new System.Collections.Generic.List<string>();
        public override void Hit(int attack, System.Collections.Generic.List<BulletBuff> buff = null, EnemyHitType hitType = EnemyHitType.Gun, bool isCritical = false)
        {
            hits.Add(attack + " " + hitType + " " + isCritical + " [" + string.Join(",", (buff ?? new System.Collections.Generic.List<BulletBuff>()).Select(b => b.type)) + "]");
            base.Hit(attack, buff, hitType, isCritical);
        }
    }

    static Dummy target(float x, float y = 0)
    {
        var g = new GameObject("Target") { tag = "Enemy", layer = LayerMask.NameToLayer("Enemy") };
        g.transform.position = new Vector3(x, y, 0);
        var box = g.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 1, 0);
        box.size = new Vector3(1, 2, 1);
        var e = g.AddComponent<Dummy>();
        e.id = 2;
        e.anim = g.AddComponent<Animation>();
        e.centre = new GameObject("centre").transform;
        e.centre.SetParent(g.transform, false);
        e.centre.localPosition = new Vector3(0, 1, 0);
        return e;
    }

    [Fact]
    public void scratch()
    {
        enter(0, 0, new[] { 0, 2 }, 1);
        var lc = LevelControl.Instance; var p = lc.playerObj;
        o.WriteLine("pet " + lc.LiaoJi + " at " + lc.LiaoJi.transform.position + " hp " + GameHUD.Instance.hp.fillAmount);
        p.setHit(-200, 1);
        Play.run("wait 0.5"); o.WriteLine("hit hp " + GameHUD.Instance.hp.fillAmount);
        Play.run("wait 5"); o.WriteLine("after 5s hp " + GameHUD.Instance.hp.fillAmount);
        // reload
        Play.run("click GameHUD.changeGun", "wait 0.2");
        var gun = p.gun_action[1].allGun[2].GetComponent<BulletMaker>();
        GameBean.qiangxieBean[2].zidanNum = 0; int dj = GameBean.qiangxieBean[2].danjiaNum;
        Play.run("key R down", "key R up");
        gun.gunReload();
        Play.run("wait 0.5"); o.WriteLine("reloading canvas " + p.canvas.gameObject.activeSelf + " fill " + p.reload.fillAmount + " isReload " + p.getIsReload());
        Play.run("wait 1.2"); o.WriteLine("after canvas " + p.canvas.gameObject.activeSelf + " zidan " + GameBean.qiangxieBean[2].zidanNum + " max " + GameData.qiangxieData[2].zidanMax + " danjia " + dj + "->" + GameBean.qiangxieBean[2].danjiaNum);
        // knife
        var e = target(1.2f); var behind = target(-1.5f); Play.run("wait 0.1");
        Play.run("button Att down", "wait 0.1"); o.WriteLine("knife anim " + p.animator.GetBool("knife") + " obj " + p.allKnifeObj[0].activeSelf);
        Play.run("click player.setKnifeAttack", "button Att up", "wait 0.5");
        o.WriteLine("knife hits " + string.Join(";", e.hits) + " behind " + string.Join(";", behind.hits) + " hp " + e.hp);
        o.WriteLine(string.Join("\n", Engine.errors));
    }
}
