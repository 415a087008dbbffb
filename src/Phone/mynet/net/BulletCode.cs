/// <summary>
/// Three direction codes: left -1, still 0, right 1.
/// </summary>
public class BulletCode
{
    public const int DIR_LEFT = -1;
    public const int DIR_STAY = 0;
    public const int DIR_RIGHT = 1;
}
