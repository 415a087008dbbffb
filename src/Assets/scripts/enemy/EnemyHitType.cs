/// <summary>
/// Damage sources passed to EnemyBase.Hit, where Gun is the default.
/// </summary>
public enum EnemyHitType
{
    Gun,
    Sword,
    Fire,
    Ice,
    Laser,
}
