/**
 * 近战武器表 Jinzhan 的一行
 */
public class JinzhanData
{
    public string name;
    public string info;
    public int pinzhi;
    public int[] att;      //各等级攻击力
    public int texing;
    public int[] upPrice;  //各等级升级价格, 长度即满级
    public int buyType;    //0金币 1钻石 2人民币
    public int buyPrice;
    public int crit;
    public int upPriceType;
    public int[] power;    //各等级战斗力

    /**获取该等级的攻击力*/
    public int getAtk(int lv)
    {
        return att[lv];
    }
}
