/**
 * 关卡存档: -1未开启 0已开启 1-3星
 */
public class LevelBean
{
    public int star;    //普通
    public int starYX;  //精英
}
