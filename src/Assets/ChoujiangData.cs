/**
 * 抽奖表 Choujiang 的一行
 */
public class ChoujiangData
{
    public int type;
    public int id;
    public int num;
    public int jilv;
}
