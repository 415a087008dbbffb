/**
 * 每日任务存档
 */
public class RenwuBean
{
    public int index;   //GameData.renwuData 下标
    public int jindu;   //进度
    /// <summary>
    /// An int flag rather than a bool.
    /// </summary>
    public int lingqu;  //是否已领取
}
