public class BossBase : EnemyBase
{
    // 是否打中了玩家
    public bool isHit;
}
