public enum BlockType
{
    /// <summary>
    /// TNT is 0, so an unset field of this type reads as TNT.
    /// </summary>
    TNT = 0, // 无方向受击
}
