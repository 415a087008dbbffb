/**
 * 英雄(皮肤)存档
 */
public class PifuBean
{
    public int lv;
    /// <summary>
    /// These flags are ints rather than bools.
    /// </summary>
    public int yongyou;    //是否拥有
    public int zhuangbei;  //是否装备
    public int isNew;
}
