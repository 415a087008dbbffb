/**
 * 道具表 Item 的一行
 * 下标即道具ID: 0 医疗包, 1 支援包, 2 手雷
 */
public class ItemData
{
    public const int ID_Hp = 0;       //医疗包
    public const int ID_Missile = 1;  //支援包(导弹援护)
    public const int ID_Bomb = 2;     //手雷

    public string name;
    public string info;
    public int type;
    public int id;
    public int useType;
    public int useNum;
    public int num;  //拥有数量(存档)
}
