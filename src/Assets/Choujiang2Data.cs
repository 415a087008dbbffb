/**
 * 战斗胜利抽奖表 WinChoujiang2 / WinChoujiang3 的一行
 */
public class Choujiang2Data
{
    public int id;
    public int pinzhi;
    public int jiazhi;
}
