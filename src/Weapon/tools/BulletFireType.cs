/// <summary>
/// Who fired a bullet: player or liaoJi.
/// </summary>
public enum BulletFireType
{
    player,
    liaoJi,
}
