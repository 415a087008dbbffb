/*
 * A bomb that slides horizontally in world space at 5 units per second, left or right according to
 * isLeft, spins 15 degrees each frame and destroys itself after 10 seconds. It explodes when a
 * raycast finds the Map layer within 0.5 units ahead, or when it touches the player through either
 * a collision or a trigger; touching the player also deals damage.
 */
using UnityEngine;

/// <summary>
/// 敌人2021远程橄榄球的子弹（会从两边掉下来）
/// </summary>
public class SmallBomb : MonoBehaviour
{
    public int damage;

    public bool isLeft;

    void Start()
    {
        // IgnoreLayerCollision changes the project-wide collision matrix for these layer pairs,
        // not just this object.
        Physics.IgnoreLayerCollision(8, 17);
        Physics.IgnoreLayerCollision(0, 17);

        Destroy(gameObject, 10f);
    }


    void Update()
    {
        if (LevelControl.isPause)
            return;

        if (isLeft)
        {
            transform.Translate(Vector3.left * Time.deltaTime * 5, Space.World);
            // The spin is a fixed 15 degrees per frame, so its speed depends on the frame rate.
            transform.Rotate(Vector3.forward * 15);
            if (Physics.Raycast(transform.position, Vector3.left, 0.5f, 1 << LayerMask.NameToLayer("Map")))
            {
                Bomb();
            }
        }else
        {
            transform.Translate(Vector3.right * Time.deltaTime * 5, Space.World);
            transform.Rotate(Vector3.back * 15);
            if (Physics.Raycast(transform.position, Vector3.right, 0.5f, 1 << LayerMask.NameToLayer("Map")))
            {
                Bomb();
            }
        }


    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.collider.CompareTag("Player"))
        {
            LevelControl.Instance.player.GetComponent<player>().setHit(-damage, 1);
            Bomb();
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            LevelControl.Instance.player.GetComponent<player>().setHit(-damage, 1);
            Bomb();
        }
    }

    /// <summary>
    /// The explosion hides the first child and shows the second, and disabling the collider
    /// prevents a second hit; the object is removed 0.3 seconds later.
    /// </summary>
    void Bomb()
    {
        this.transform.GetChild(0).gameObject.SetActive(false);
        this.transform.GetChild(1).gameObject.SetActive(true);
        GetComponent<Collider>().enabled = false;
        Destroy(this.gameObject, 0.3f);
    }
}
