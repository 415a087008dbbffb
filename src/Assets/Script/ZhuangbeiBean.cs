/**
 * 装备槽存档: 0近战 1,2枪械 5英雄, 值为装备ID, -1为空
 */
public class ZhuangbeiBean
{
    /// <summary>
    /// Since -1 marks an empty slot, 0 is a real ID.
    /// </summary>
    public int id;
}
