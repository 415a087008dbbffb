/**
 * 战斗胜利抽奖表 WinChoujiang1 的一行: 每章的奖励类型与数量范围(最小,最大)
 */
public class Choujiang1Data
{
    /// <summary>
    /// The fields pair up by chapter number: zhang1ID goes with zhang1Num, and so on.
    /// </summary>
    public int zhang1ID;
    public int zhang2ID;
    public int zhang3ID;
    public int zhang4ID;
    public int[] zhang1Num;
    public int[] zhang2Num;
    public int[] zhang3Num;
    public int[] zhang4Num;
}
