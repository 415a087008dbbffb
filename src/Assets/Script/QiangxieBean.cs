/**
 * 枪械存档
 */
public class QiangxieBean
{
    public int lv;
    /// <summary>
    /// These flags are ints rather than bools.
    /// </summary>
    public int yongyou;    //是否拥有
    public int zhuangbei;  //是否装备
    public int zidanNum;   //当前弹夹子弹数
    public int danjiaNum;  //弹夹数
    public int isNew;
}
