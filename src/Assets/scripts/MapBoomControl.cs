/*
 * A proximity mine. Once the player comes within boomRadius, it waits readyTimeMax seconds, then
 * damages the player, spawns a blast and removes itself, even if the player has moved away in the
 * meantime. isStart goes from 0 (idle) to 1 (arming) to 2 (done).
 */
using UnityEngine;

public class MapBoomControl : BlockBase
{
    public GameObject effBoom;
    public float boomRadius = 2.0f;
    [Range(0, 1)]
    public float attPercentage = 0.3f;//炸弹百分比伤害

    private int finalAtt;

    private Transform mTransform;
    private Transform mPlayer;
    private int isStart = 0;
    public float readyTimeMax = 0.3f;
    private float readyTime = 0.0f;
    void Start()
    {
        mTransform = this.transform;
        mPlayer = LevelControl.Instance.player;
        if (mPlayer != null)
        {
            // Damage is a share of the player's max HP. For example, 1000 × 0.3 gives 300, which
            // is passed to setHit as -300.
            finalAtt = (int)(LevelControl.Instance.playerObj.getHpMax() * attPercentage);
        }
    }

    void Update()
    {
        //安全处理
        if (mPlayer == null)
        {
            // The player is spawned by LevelControl.loadHUD after a frame, so the lookup is
            // retried here until it exists.
            if (LevelControl.Instance.player != null)
            {
                mPlayer = LevelControl.Instance.player;
                finalAtt = (int)(LevelControl.Instance.playerObj.getHpMax() * attPercentage);
            }
        }
        if (isStart == 0 && mPlayer && Vector3.Distance(mTransform.position, mPlayer.position) <= boomRadius)
        {
            isStart = 1;
        }
        if (isStart == 1)
        {
            readyTime += Time.deltaTime;
            if (readyTime >= readyTimeMax)
            {
                isStart = 2;
                LevelControl.Instance.playerObj.setHit(-finalAtt, (int)BlockType.TNT, null);
                this.playEffect();
            }
        }
    }
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, boomRadius);
    }

    void playEffect()
    {
        GameObject obj = Instantiate(effBoom);
        obj.transform.position = this.transform.position;
        Destroy(obj, 2);
        Destroy(this.gameObject);
    }
}
