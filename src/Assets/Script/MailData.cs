using System.Collections.Generic;

/**
 * 邮件
 * fujian: 附件, 形如 "类型,数量;类型,数量" (类型 0金币 1钻石 2医疗包 3支援包 4手雷)
 */
public class MailData
{
    public int id;
    public int type;  //0普通邮件 1带附件
    public string title;
    public string fromName;
    public string context;
    public long createDate;  //毫秒, 自1970-01-01
    public string fujian;
    public bool lingqu;

    /**附件列表, 每项 {类型, 数量}*/
    public List<int[]> getFujian()
    {
        List<int[]> list = new List<int[]>();
        if (string.IsNullOrEmpty(fujian))
        {
            return list;
        }
        string[] items = fujian.Split(';');
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].Trim().Length == 0)
            {
                continue;
            }
            string[] val = items[i].Trim().Split(',');
            list.Add(new int[] { int.Parse(val[0]), int.Parse(val[1]) });
        }
        return list;
    }
}
