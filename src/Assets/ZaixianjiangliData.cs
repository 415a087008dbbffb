/**
 * 在线奖励表 Zaixianjiangli 的一行
 */
public class ZaixianjiangliData
{
    public string name;
    public int type;  //0金币 1钻石 2医疗包 3手雷 4支援包
    public int jilv;  //累计概率(1-100)
    public int num;
}
