/**
 * 连续签到表 Lianxuqiandao 的一行
 */
public class LianxuqiandaoData
{
    public int type;
    public int num;
}
