/*
 * Builds a test scene in which a player moving along z is trailed by a wing plane that fires a
 * bullet prefab at targets. The player carries a child follow point 1.5 up and 1 behind it. The
 * wing plane starts on that point and is given it as its target, so it moves with the player.
 * Three targets on the Enemy layer stand at z 6, 10 and -8, and a wall on the Obstacle layer
 * stands at z 15.
 */
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // The wing-plane test scene: the test player walks along z ("right" is +z), its wing plane follows a point behind its
        // head and shoots at the nearest target in view; targets stand on the Enemy layer, a wall on the Obstacle layer stops the laser.
        static partial void wingPlaneTest()
        {
            TestPlayerController player = add<TestPlayerController>("TestPlayer");
            player.tag = "Player";
            player.gameObject.layer = LayerMask.NameToLayer("Player");
            player.speed = 5;
            player.detectRadius = 7;
            player.viewAngle = 90;
            player.enemyMask = LayerMask.GetMask("Enemy");
            Transform follow = new GameObject("WingPos").transform;
            follow.SetParent(player.transform, false);
            follow.localPosition = new Vector3(0, 1.5f, -1);

            // A trigger collider with a kinematic Rigidbody lets the bullet raise trigger events
            // while it moves itself, without physics pushing it.
            GameObject bullet = Engine.asset(new GameObject("TestBullet"));
            bullet.layer = LayerMask.NameToLayer("Bullet");
            bullet.AddComponent<TestBullet>().speed = 15;
            bullet.AddComponent<BoxCollider>().isTrigger = true;
            bullet.AddComponent<Rigidbody>().isKinematic = true;

            WingPlaneController wing = add<WingPlaneController>("WingPlane");
            wing.gameObject.AddComponent<Animation>();
            // Placing the plane on the follow point at the start means it begins where it will be
            // steered to, not at the origin.
            wing.transform.position = follow.position;
            wing.moveSpeed = 5;
            wing.bullet = bullet;
            wing.targetPos = follow;
            wing.fireRate = 0.5f;
            wing.firePos = new GameObject("FirePos").transform;
            wing.firePos.SetParent(wing.transform, false);
            wing.firePos.localPosition = new Vector3(0, 0, 0.5f);
            wing.extraBullet = 1;
            wing.angle = 30;
            wing.particles = new ParticleSystem[2];
            wing.range = 20;

            foreach (float z in new[] { 6f, 10f, -8f }) box("Target" + z, new Vector3(0, 1, z), new Vector3(1, 3, 1), "Enemy").AddComponent<MeshRenderer>();
            box("Wall", new Vector3(0, 2, 15), new Vector3(4, 4, 1), "Obstacle");

            static GameObject box(string name, Vector3 position, Vector3 size, string layer)
            {
                // Tag and layer both take the same name, so "Enemy" and "Obstacle" must exist as
                // tags and as layers.
                GameObject g = new GameObject(name) { tag = layer, layer = LayerMask.NameToLayer(layer) };
                g.transform.position = position;
                g.AddComponent<BoxCollider>().size = size;
                return g;
            }
        }
    }
}
