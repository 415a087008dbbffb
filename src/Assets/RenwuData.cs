/**
 * 每日任务表 Renwu 的一行
 */
public class RenwuData
{
    public string name;
    public string info;
    public int type;  //0两星通关 1三星通关 2升级装备
    public int id;
    public int xuqiu;
    public int jiangliType;
    public int jiangliID;
    public int jiangliNum;
}
