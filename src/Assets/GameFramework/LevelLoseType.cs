public enum LevelLoseType
{
    Dead = 0, // 剩余生命复活
}
