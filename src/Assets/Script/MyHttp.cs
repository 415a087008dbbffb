/*
 * Talks to the game server through coroutines, which run only when a MonoBehaviour's
 * StartCoroutine steps them. A redemption code's reply is parsed as a MailData attachment string
 * and credited to gold, diamonds or item counts, then saved. The mail call refills GameData.mails
 * from tab-separated lines. The server address is read once from GAME_SERVER, with a local
 * default.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

// 游戏服务器
public class MyHttp
{
    // 服务器地址, 可由环境变量 GAME_SERVER 设置
    public static string server = System.Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8765";

    private static MyHttp instance;
    public static MyHttp Instance
    {
        get
        {
            // Created on first read, then reused.
            if (instance == null)
            {
                instance = new MyHttp();
            }
            return instance;
        }
    }

    // 兑换码: 服务器返回附件 "类型,数量;类型,数量", 失败时返回原因
    public IEnumerator GetCdkKey(string cdk)
    {
        using UnityWebRequest www = UnityWebRequest.Get(server + "/cdk?key=" + UnityWebRequest.EscapeURL(cdk));
        yield return www.SendWebRequest();
        // A network error is checked first, so a failed connection shows the fixed message, not a
        // body.
        if (www.isNetworkError)
        {
            GameData.Instance.openTips("网络连接失败");
        }
        else if (www.isHttpError)
        {
            // On an HTTP error the response body becomes the tip text, so the server's reason
            // reaches the player.
            GameData.Instance.openTips(www.downloadHandler.text);
        }
        else
        {
            MailData data = new MailData();
            data.fujian = www.downloadHandler.text;
            string[] names = new string[] { "金币", "钻石", "医疗包", "支援包", "手雷" };
            // For example, the body "0,100;2,3" gives {0,100} and {2,3}: 100 gold is added, then 3
            // is added to itemData[0].
            List<int[]> fujian = data.getFujian();
            for (int i = 0; i < fujian.Count; i++)
            {
                if (fujian[i][0] == 0) Gold.setGold(GameData.gold + fujian[i][1]);
                else if (fujian[i][0] == 1) Diamond.setDiamond(GameData.diamond + fujian[i][1]);
                else GameData.itemData[fujian[i][0] - 2].num += fujian[i][1];
                // One tip for each attachment, such as the name for type 0 followed by 100.
                GameData.Instance.openTips(names[fujian[i][0]] + fujian[i][1]);
            }
            Music.Instance().playSound(3);
            // Saved once, after every attachment has been credited.
            SaveData.save();
        }
    }

    // 邮件: 服务器每行返回一封, 以Tab分隔 "id 类型 标题 发件人 内容 时间 附件"; id 在 GameData.oldMailIDs 中的已领取过
    public IEnumerator GetMails()
    {
        // Cleared before the request, so a failed request leaves the list empty.
        GameData.mails.Clear();
        using UnityWebRequest www = UnityWebRequest.Get(server + "/mail");
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            yield break;
        }
        string[] oldIDs = GameData.oldMailIDs.Split(',');
        foreach (string line in www.downloadHandler.text.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            string[] cells = line.Split('\t');
            MailData data = new MailData();
            data.id = int.Parse(cells[0]);
            data.type = int.Parse(cells[1]);
            data.title = cells[2];
            data.fromName = cells[3];
            data.context = cells[4];
            data.createDate = long.Parse(cells[5]);
            data.fujian = cells[6];
            // An id matches only as the exact text of cells[0], so "07" is not taken as "7".
            data.lingqu = System.Array.IndexOf(oldIDs, cells[0]) >= 0;
            GameData.mails.Add(data);
        }
    }
}
