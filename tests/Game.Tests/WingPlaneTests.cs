/*
 * Drives the WingPlaneTest scene and the Start scene through the Play harness and Engine stepping.
 * The test player moves with the Horizontal axis and marks the nearest target ahead within reach,
 * turning it red. The wing plane follows its anchor and fires at that target in whichever shooting
 * type is set. The volley helper steps frame by frame to time each bullet from firing until it is
 * destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WingPlaneTests
{
    /// <summary>
    /// Each property looks the object up again on every use, so it reads the live instance in the
    /// scene that Play.start loaded; Single fails the test if there is none or more than one.
    /// </summary>
    static TestPlayerController player => Object.FindObjectsOfType<TestPlayerController>().Single();
    static WingPlaneController wing => Object.FindObjectsOfType<WingPlaneController>().Single();
    static Transform target(string name) => Engine.allObjects().Single(g => g.name == name).transform;

    [Fact]
    public void test_player_walks_with_the_axis_and_marks_the_nearest_target_in_view_and_the_plane_follows()
    {
        Play.start("WingPlaneTest");
        Assert.Equal("Target6", player.GetTarget().name);
        Play.run("axis Horizontal 1", "wait 0.7");
        Assert.InRange(player.transform.position.z, 3.5f, 3.7f);
        Assert.Equal("Target6", player.GetTarget().name);   // Target10 is in reach too, but farther
        Play.run("wait 0.8");
        Assert.Equal("Target10", player.GetTarget().name);  // Target6 is now behind
        Assert.Equal(Color.red, target("Target10").GetComponent<Renderer>().material.color);
        Assert.Equal(Color.white, target("Target6").GetComponent<Renderer>().material.color);
        // Pushing left and then releasing turns the player round without moving it far, so the
        // plane turns to yaw 180 and settles on its anchor.
        Play.run("axis Horizontal -1", "axis Horizontal 0", "wait 1");
        Assert.False(player.facingRight);
        Assert.Equal("Target6", player.GetTarget().name);
        Assert.Equal(Color.white, target("Target10").GetComponent<Renderer>().material.color);
        Assert.Equal(180f, wing.transform.eulerAngles.y, 1);
        Assert.True(Vector3.Distance(wing.transform.position, wing.targetPos.position) < 0.05f);
        Play.noErrors();
    }

    /// <summary>Runs until the plane fires a new volley, then until those bullets are gone: where each ended and after how long.</summary>
    static List<(Vector3 end, float life)> volley()
    {
        var before = Object.FindObjectsOfType<TestBullet>().ToList();
        TestBullet[] shot;
        // Steps one frame at a time until at least one bullet exists that was not there before, so
        // bullets left over from an earlier volley are not counted.
        do Engine.step(); while ((shot = Object.FindObjectsOfType<TestBullet>().Except(before).ToArray()).Length == 0);
        float fired = Time.time;
        var ends = new Dictionary<TestBullet, (Vector3, float)>();
        // A destroyed Unity object compares as false, so the loop runs until every bullet in the
        // volley is gone, and each entry keeps the last position and age seen before it went.
        while (shot.Any(b => b))
        {
            foreach (TestBullet b in shot.Where(b => b)) ends[b] = (b.transform.position, Time.time - fired);
            Engine.step();
        }
        return ends.Values.ToList();
    }

    [Fact]
    public void the_plane_shoots_at_the_target_in_each_shooting_type()
    {
        Play.start("WingPlaneTest");
        // The target's bounds are grown by 1 on each side, so a bullet destroyed on touching it
        // still counts as ending on it.
        Bounds b6 = target("Target6").GetComponent<Collider>().bounds, t6 = new Bounds(b6.center, b6.size + Vector3.one * 2);
        // Normal: three bullets fly straight; the middle one ends on the target, the two at an angle fly on until they expire.
        var normal = volley();
        Assert.Equal(3, normal.Count);
        Assert.Single(normal, b => b.life < 1 && t6.Contains(b.end));
        Assert.Equal(2, normal.Count(b => b.life > 2.9f));

        Play.run("set WingPlaneController.shootingType Homing");
        var homing = volley();
        Assert.Equal(3, homing.Count);
        Assert.All(homing, b => Assert.True(b.life < 1 && t6.Contains(b.end), b.ToString()));

        Play.run("set WingPlaneController.shootingType Laser", "wait 0.6");
        Assert.True(wing.laserAnim.IsPlaying("Laser"));
        Play.run("set WingPlaneController.shootingType Flame", "wait 0.1");
        Assert.All(wing.particles, p => Assert.True(p.isPlaying));
        Play.run("axis Horizontal -1", "axis Horizontal 0");  // turned round: Target-8 is out of reach
        Assert.Null(player.GetTarget());
        Assert.All(wing.particles, p => Assert.False(p.isPlaying));

        Play.run("set WingPlaneController.shootingType Laser", "axis Horizontal -1", "wait 0.2", "axis Horizontal 0", "wait 0.6");
        Assert.Equal("Target-8", player.GetTarget().name);
        // After 0.6 s of waiting, a clip time under 0.6 s means the clip started again once the
        // turn brought Target-8 into reach.
        Assert.True(wing.laserAnim["Laser"].time < 0.6f);  // the laser fires at it
        Play.noErrors();
    }

    [Fact]
    public void fps_shows_the_frame_rate_and_the_start_screen_opens_and_closes_the_health_advice()
    {
        Play.start();
        Assert.Contains("label: FPS====45.00", Play.screen());
        GameObject advice = Jiankangzhonggao.Instance.plane;
        Play.run("click Jiankangzhonggao.closePlane");
        Assert.False(advice.activeSelf);
        Play.run("click Jiankangzhonggao.openPlane");
        Assert.True(advice.activeSelf);
        Play.noErrors();
    }
}
