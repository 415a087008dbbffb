/**
 * 关卡表 Level 的一行
 */
public class LevelData
{
    public string name;
    public string info;
    public int type;    //关卡模式 MapMode: 0打怪 1开宝箱 2坚持 3通缉怪 4找终点 5boss
    public int power;   //推荐战力
    public int zhang;   //章 0-3
    public int jie;     //节 0-11
    public int mubiao;  //目标数
}
