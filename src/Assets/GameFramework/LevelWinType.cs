/// <summary>
/// Holds one value, HeroDead, which is 0 as the first member.
/// </summary>
public enum LevelWinType
{
    HeroDead,
}
