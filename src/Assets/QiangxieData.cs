/**
 * 枪械表 Qiangxie 的一行
 */
public class QiangxieData
{
    public string name;
    public string info;
    public int pinzhi;
    public int[] att;      //各等级攻击力
    public int texing;
    public int[] upPrice;  //各等级升级价格, 长度即满级
    public float shesu;
    public int buyType;    //0金币 1钻石 2人民币
    public int buyPrice;
    public int crit;
    public int upPriceType;
    public int[] power;    //各等级战斗力
    public int zidanMax = 30;     //一个弹夹的子弹数
    public int danjiaMax = 5;     //最多弹夹数
    public int danjiaPrice = 100; //一个弹夹的金币价格
}
