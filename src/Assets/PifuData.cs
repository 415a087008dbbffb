/**
 * 英雄(皮肤)表 Pifu 的一行
 * addType[k] 是 GameData.addType 中的种类下标, addNum[k, lv] 是该种类在 lv 级的数值
 */
public class PifuData
{
    public string name;
    public string info;
    public int pinzhi;
    public int[] addType;
    public int[,] addNum;
    public int[] upPrice;  //各等级升级价格, 长度即满级
    public int buyType;    //0金币 1钻石 2人民币
    public int buyPrice;
    public int upPriceType;
    public int[] power;    //各等级战斗力

    /**生命值*/
    public int getHP(int lv)
    {
        return getAdd(0, lv);
    }

    /**手雷伤害*/
    public int getBombAtk(int lv)
    {
        return getAdd(1, lv);
    }

    /**机甲伤害加成(百分比)*/
    public int getPetAddAtk_100(int lv)
    {
        return getAdd(2, lv);
    }

    /**近战伤害加成(百分比)*/
    public int getKnifeAddAtk_100(int lv)
    {
        return getAdd(3, lv);
    }

    /**血包加成(百分比)*/
    public int getHpBoxAddHp_100(int lv)
    {
        return getAdd(4, lv);
    }

    /**按 GameData.addType 的种类取数值, 没有该种类为 0*/
    private int getAdd(int type, int lv)
    {
        for (int k = 0; k < addType.Length && k < addNum.GetLength(0); k++)
        {
            if (addType[k] == type)
            {
                return addNum[k, lv];
            }
        }
        return 0;
    }
}
