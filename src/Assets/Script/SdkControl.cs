/*
 * Starts a purchase of a product id through PaySdk.pay with the name and price stored at that
 * index; on success billingOK passes the id to a screen's handler, and on failure a tip is shown.
 * billingOK takes the first branch that matches, in this order: 14, 15, Libao packs, pre-level
 * packs while Map exists, the lobby hero pack, then gold (0–3) and diamonds (4–7).
 */
using UnityEngine;
using Billing;

// 支付SDK接入
public class SdkControl : MonoBehaviour
{
    public static SdkControl _Instance;

    // 审核版本
    public static bool isPingShen = false;

    /// <summary>
    /// These are parallel tables: index i of payName and of payPrice both describe product id i, so
    /// the two must keep the same 16 entries in the same order, and an id outside 0–15 throws in
    /// onBilling.
    /// </summary>
    public static string[] payName = new string[] { "2000金币", "6000金币", "15000金币", "40000金币",
        "20钻石", "60钻石", "150钻石", "400钻石", "支援礼包", "超值礼包", "促销礼包", "豪华礼包", "新手礼包", "英雄礼包", "全部领取", "一键满级" };
    public static int[] payPrice = new int[] { 2, 5, 10, 20, 2, 5, 10, 20, 6, 10, 6, 10, 1, 20, 6, 20 };

    void Awake()
    {
        _Instance = this;
    }

    public static void onBilling(int id)
    {
        PaySdk.pay(id, payName[id], payPrice[id], paid =>
        {
            if (paid)
            {
                billingOK(id);
            }
            else
            {
                GameData.Instance.openTips("支付失败");
            }
        });
    }

    // 支付成功, 交给发起购买的界面
    static void billingOK(int id)
    {
        if (id == 14)
        {
            if (GameHUD.Instance != null)
            {
                GameHUD.Instance.buyOk();
            }
            else
            {
                StartHUD.Instance.qiandaoBuyAllOK();
            }
        }
        else if (id == 15)
        {
            Lobby.Instance.yijianmanjiOK();
        }
        else if ((Libao.libaoOpen || Libao.Instance.pay) && System.Array.IndexOf(new[] { 2, 6, 8, 9, 10, 11, 13 }, id) >= 0)
        {
            switch (id)
            {
                case 2: Libao.Instance.buyLibaoOK1(); break;
                case 6: Libao.Instance.buyLibaoOK2(); break;
                case 10: Libao.Instance.buyLibaoOK3(); break;
                case 11: Libao.Instance.buyLibaoOK4(); break;
                case 13: Libao.Instance.buyLibaoOK5(); break;
                case 9: Libao.Instance.buyLibaoOK6(); break;
                case 8: Libao.Instance.buyLibaoOK7(); break;
            }
        }
        else if ((id == 10 || id == 11) && Map.Instance != null)
        {
            // 关卡前礼包: 发放套装后由Libao通知Map进入关卡
            if (id == 10)
            {
                Libao.Instance.buyLibaoOK3();
            }
            else
            {
                Libao.Instance.buyLibaoOK4();
            }
        }
        else if (id == 13 && Lobby.Instance != null)
        {
            GameData.Instance.buyHeroOK(Lobby.Instance.heroID);
        }
        else if (id < 4)
        {
            Shop.Instance.buyGoldOK(id);
        }
        else if (id < 8)
        {
            // Diamond ids are shifted down by 4, so id 5 asks for diamond pack 1.
            Shop.Instance.buyDiamondOK(id - 4);
        }
    }

    // 退出游戏
    public void sdkExit()
    {
        Application.Quit();
    }

    // 更多游戏
    public void linkMoreGame()
    {
        Application.OpenURL(MyHttp.server + "/moregame");
    }
}
