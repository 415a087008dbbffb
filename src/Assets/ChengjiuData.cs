/**
 * 成就表 Chengjiu 的一行
 */
public class ChengjiuData
{
    public string name;
    public string info;
    public int type;
    public int id;
    /// <summary>
    /// A float, like jindu in ChengjiuBean, while RenwuData keeps its xuqiu as an int.
    /// </summary>
    public float xuqiu;
    public int jiangliType;
    public int jiangliID;
    public int jiangliNum;
}
