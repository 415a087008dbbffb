/**
 * 神秘奖励表 Shenmijiangli 的一行, 进关时作为 GameRunSetting 的增强效果
 */
public class ShenmijiangliData
{
    public int type;  //增强类型 0暴击 1枪械攻击 2近战攻击 3金币
    public int id;
    public string info;
    public int num;   //增强百分比
}
