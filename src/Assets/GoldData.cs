/**
 * 金币商城表 Gold 的一行
 */
public class GoldData
{
    public int num;
    public int price;
    public int tuijian;
    public string info;
}
