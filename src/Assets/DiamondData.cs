/**
 * 钻石商城表 Diamond 的一行
 */
public class DiamondData
{
    public int num;
    public int price;
    public int tuijian;
    public string info;
}
