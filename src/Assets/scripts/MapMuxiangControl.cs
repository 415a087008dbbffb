/*
 * A breakable crate. A bullet hit, or a boom call from elsewhere, plays an effect half a unit
 * above it, removes that effect after 2 seconds and destroys the crate.
 */
using UnityEngine;

public class MapMuxiangControl : BlockBase
{
    public GameObject eff;
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bullet"))
        {
            boom();
        }
    }
    public override void boom()
    {
        this.dropItem();
    }
    private void dropItem()
    {
        this.playEff();
        Destroy(this.gameObject);
    }
    void playEff()
    {
        GameObject obj = Instantiate(eff);
        obj.transform.position = this.transform.position + Vector3.up * 0.5f;
        Destroy(obj, 2);
    }
}
