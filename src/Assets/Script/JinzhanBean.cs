/**
 * 近战武器存档
 */
public class JinzhanBean
{
    public int lv;
    public int yongyou;    //是否拥有
    public int zhuangbei;  //是否装备
    public int isNew;
}
