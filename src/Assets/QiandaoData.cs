/**
 * 签到表 Qiandao 的一行
 */
public class QiandaoData
{
    public int type;  //0金币 1钻石 2医疗包 3支援包 4手雷
    public int num;
}
