// 掉落道具
public enum PropType
{
    item_addHpBox,    // 医疗包
    item_addGrenades, // 手雷
    item_addhp,       // 血瓶
}
