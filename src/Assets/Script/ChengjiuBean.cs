/**
 * 成就存档
 */
public class ChengjiuBean
{
    public float jindu;  //进度
    public int lingqu;   //是否已领取
}
