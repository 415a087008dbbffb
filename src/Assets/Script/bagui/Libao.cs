/*
 * Runs the gift-pack popups. Each openLibaoN either sends the purchase straight to
 * SdkControl.onBilling when GameData.kaiguan_2 is 1, or restyles the buttons through getCs and
 * shows panel libao[N-1] inside libaoPlane. The buyLibaoN methods start billing, except buyLibao8,
 * and the buyLibaoOKN methods grant rewards through GameData, Shop, Gold and Diamond before
 * calling the matching close. Most closes shrink the panel with DOTween and finish in closeLibao,
 * which hides the panels, clears libaoOpen and unpauses the level when a GameHUD exists. Later
 * sections handle free item-claim panels that can chain into a paid pack, and a pay-method picker.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Libao : MonoBehaviour
{
    /// <summary>
    /// Set true whenever a pack panel is shown, and cleared in closeLibao and closeLibao8a. It is
    /// static, so it can be read without a Libao reference.
    /// </summary>
    public static bool libaoOpen = false;

    public Transform parent;

    System.Random rand;


    /// <summary>
    /// openGonggao decrements this on every call and nothing here resets it, so from 1 it drops to
    /// 0 after the first showing.
    /// </summary>
    public static int gonggaoNum = 1;

    //改变属性
    public Sprite[] buyType;
    public Sprite[] closeType;

    // Image改变
    public Image[] buy; //中间的按钮 确定 分享机制
    /// <summary>
    /// Every entry is hidden each time getCs runs.
    /// </summary>
    public GameObject[] shou;
    public Image[] close;
    public Text[] price;

    public GameObject libaoPlane;

    /// <summary>
    /// Panels indexed so that openLibaoN shows libao[N-1]. closeLibao walks the whole array, so
    /// every entry must be assigned.
    /// </summary>
    public Transform[] libao;

    public GameObject gonggaoPanel;
    public Transform gonggaoObj;
    public Text gonggaoText;

    public GameObject yiliaolibao;
    public GameObject zhiyuanlibao;
    public GameObject shouleilibao;

    private static Libao _instance;

    public static Libao Instance
    {
        get
        {
            // Falls back to a scene search when Awake has not run yet. Awake overwrites the field,
            // so if two Libao components exist, the last to wake is returned.
            if (_instance == null)
            {
                _instance = FindObjectOfType<Libao>();
            }
            return _instance;
        }
    }

    public void Awake()
    {
        _instance = this;
    }

    // 是否用资源购买
    public bool buyZiyuan = false;

    //代付款
    public GameObject payObj; //代付款
    public Text itemName;
    public Text itemPrice;
    public GameObject[] xuanzhong;
    /// <summary>
    /// Set true once setXuanzhong starts billing, and false after closePay or a switch of method.
    /// </summary>
    public bool pay = false;
    /// <summary>
    /// Set by openPay and passed to SdkControl.onBilling on the confirming tap in setXuanzhong.
    /// </summary>
    int payID;  //商品的ID
    /// <summary>
    /// Index into xuanzhong. openPay hides only entries 0 and 1, so this must stay 0 or 1.
    /// </summary>
    public int xuanzhongID = 0;//支付方式ID

    void Start()
    {
        // closeYiliaolibao draws its random pack choice from this generator.
        rand = new System.Random();
    }



    /// <summary>
    /// Uses kaiguan_1 to choose sprite set 0 or 1 for the buttons and close buttons, and recolours
    /// the prices; each loop stops one short of buy.Length. With 8 buy images, the first loop
    /// styles indices 0 to 6 and the resize loop covers 0 to 5. close and price need at least
    /// buy.Length-1 entries.
    /// </summary>
    void getCs()
    {
        if (GameData.kaiguan_1 == 1)
        {
            for (int i = 0; i < buy.Length - 1; i++)
            {
                buy[i].sprite = buyType[0];
                close[i].sprite = closeType[0];
                price[i].color = GameData.getColor();
            }
        }
        else
        {
            for (int i = 0; i < buy.Length - 1; i++)
            {
                buy[i].sprite = buyType[1];
                close[i].sprite = closeType[1];
                price[i].color = GameData.getColor();
            }
        }

        // Hides every shou object on each call, whichever switch is set.
        for (int i = 0; i < shou.Length; i++)
        {
            shou[i].SetActive(false);
        }

        // Either simulation flag overrides buy[0] to buy[6], so buy needs at least 7 entries and
        // buyType needs 4 for the second flag. The first flag wins when both are 1.
        if (GameData.kaiguan_moni1_17 == 1)
        {
            buy[0].sprite = buyType[1];
            buy[1].sprite = buyType[1];
            buy[2].sprite = buyType[1];
            buy[3].sprite = buyType[1];
            buy[4].sprite = buyType[1];
            buy[5].sprite = buyType[1];
            buy[6].sprite = buyType[1];
        }
        else if (GameData.kaiguan_moni2_18 == 1)
        {
            buy[0].sprite = buyType[2];
            buy[1].sprite = buyType[2];
            buy[2].sprite = buyType[3];
            buy[3].sprite = buyType[3];
            buy[4].sprite = buyType[3];
            buy[5].sprite = buyType[3];
            buy[6].sprite = buyType[2];
        }

        // SetNativeSize resizes the images to their new sprites' pixel size, skipping the last two
        // buy images.
        for (int i = 0; i < buy.Length - 2; i++)
        {
            buy[i].SetNativeSize();
        }
    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows the notice from zero scale. The 0.01 s tween makes the bounce effectively instant.
    /// </summary>
    public void openGonggao()
    {
        gonggaoNum--;

        gonggaoPanel.SetActive(true);

        gonggaoObj.localScale = Vector3.zero;
        gonggaoObj.DOScale(Vector3.one, 0.01f).SetEase(Ease.OutBounce);
    }

    public void closeGonggao()
    {
        Music.Instance().playSound(0);
        // The panel is deactivated only in OnComplete, after the scale reaches zero.
        gonggaoObj.DOScale(Vector3.zero, 0.01f).SetEase(Ease.InBack).OnComplete(closeGonggao1);
    }

    void closeGonggao1()
    {
        gonggaoPanel.SetActive(false);
    }

    /// <summary>
    /// 打开礼包
    /// </summary>
    public void openLibao1()
    {
        getCs();

        // Cleared on open and read by closeLibao1; no method here sets it true.
        buyZiyuan = false;

        // When kaiguan_2 is 1, no panel opens and billing starts with the same id buyLibao1 uses.
        // Otherwise the panel is shown at full scale, which undoes the zero scale left by the last
        // close tween.
        if (GameData.kaiguan_2 == 1)//打开开关
        {
            SdkControl.onBilling(2);
        }
        else
        {
            libaoOpen = true;
            libaoPlane.SetActive(true);
            libao[0].gameObject.SetActive(true);
            libao[0].localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 关闭礼包
    /// </summary>
    public void closeLibao1()
    {
        // The hide happens later in closeLibao. The shop opens at once, but only outside a level
        // (no GameHUD), with kaiguan_3 at 1 and buyZiyuan false.
        libao[0].DOScale(Vector3.zero, 0.01f).SetEase(Ease.InBack).OnComplete(closeLibao);

        if (GameHUD.Instance == null)
        {
            if (GameData.kaiguan_3 == 1 && buyZiyuan == false)  //打开开关
            {
                Shop.Instance.openShop(0);
            }
        }
    }

    /// <summary>
    /// 打开礼包
    /// </summary>
    public void openLibao2()
    {
        getCs();

        buyZiyuan = false;

        if (GameData.kaiguan_2 == 1)//打开开关
        {
            SdkControl.onBilling(6);
        }
        else
        {
            libaoOpen = true;
            libaoPlane.SetActive(true);
            libao[1].gameObject.SetActive(true);
            libao[1].localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 关闭礼包
    /// </summary>
    public void closeLibao2()
    {
        // Same as closeLibao1, but opens shop page 1.
        libao[1].DOScale(Vector3.zero, 0.01f).SetEase(Ease.InBack).OnComplete(closeLibao);

        if (GameHUD.Instance == null)
        {
            if (GameData.kaiguan_3 == 1 && buyZiyuan == false)//打开开关
            {
                Shop.Instance.openShop(1);
            }
        }
    }

    /// <summary>
    /// 打开礼包
    /// </summary>
    public void openLibao3()
    {
        // Unlike packs 1 and 2, leaves buyZiyuan unchanged.
        getCs();

        if (GameData.kaiguan_2 == 1)//打开开关
        {
            SdkControl.onBilling(10);
        }
        else
        {
            libaoOpen = true;
            libaoPlane.SetActive(true);
            libao[2].gameObject.SetActive(true);
            libao[2].localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 关闭礼包
    /// </summary>
    public void closeLibao3()
    {
        libao[2].DOScale(Vector3.zero, 0.01f).SetEase(Ease.InBack).OnComplete(closeLibao);
    }



    /// <summary>
    /// 打开礼包
    /// </summary>
    public void openLibao4()
    {
        getCs();

        if (GameData.kaiguan_2 == 1)//打开开关
        {
            SdkControl.onBilling(11);
        }
        else
        {
            libaoOpen = true;
            libaoPlane.SetActive(true);
            libao[3].gameObject.SetActive(true);
            libao[3].localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 关闭礼包
    /// </summary>
    public void closeLibao4()
    {
        libao[3].DOScale(Vector3.zero, 0.01f).SetEase(Ease.InBack).OnComplete(closeLibao);
    }

    /// <summary>
    ///  打开弹药礼包
    /// </summary>
    public void openLibao5()
    {
        getCs();

        if (GameData.kaiguan_2 == 1)//打开开关
        {
            SdkControl.onBilling(13);
        }
        else
        {
            libaoOpen = true;
            libaoPlane.SetActive(true);
            libao[4].gameObject.SetActive(true);
            libao[4].localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 关闭弹药礼包
    /// </summary>
    public void closeLibao5()
    {
        libao[4].DOScale(Vector3.zero, 0.01f).SetEase(Ease.InBack).OnComplete(closeLibao);
    }

    /// <summary>
    /// 打开弹药礼包
    /// </summary>
    public void openLibao6()
    {
        getCs();

        if (GameData.kaiguan_2 == 1)//打开开关
        {
            SdkControl.onBilling(9);
        }
        else
        {
            libaoOpen = true;
            libaoPlane.SetActive(true);
            libao[5].gameObject.SetActive(true);
            libao[5].localScale = Vector3.one;

            // Only pack 6 pauses a running level on open. closeLibao clears LevelControl.isPause
            // again.
            if (GameHUD.Instance != null)
            {
                LevelControl.isPause = true;
            }
        }
    }

    /// <summary>
    /// 关闭弹药礼包
    /// </summary>
    public void closeLibao6()
    {
        libao[5].DOScale(Vector3.zero, 0.01f).SetEase(Ease.InBack).OnComplete(closeLibao);

        // While guideProgress is below 100, closing advances the guide: yindaoID 1 becomes 2 with
        // guide step 3, and 3 becomes 4 with step 4. In the second case a missile count of 0 is
        // raised to 1 and the HUD refreshed.
        if (GameData.guideProgress < 100)
        {
            if (GameHUD.yindaoID == 1)
            {
                GameHUD.yindaoID = 2;
                StartCoroutine(GuideControl.Instance.showGuide(3));
            }
            else if (GameHUD.yindaoID == 3)
            {
                GameHUD.yindaoID = 4;
                StartCoroutine(GuideControl.Instance.showGuide(4));

                if (GameData.itemData[ItemData.ID_Missile].num < 1)
                {
                    GameData.itemData[ItemData.ID_Missile].num++;
                    GameHUD.Instance.setItemNum();
                }
            }
        }
    }

    /// <summary>
    /// 打开新手大礼包
    /// </summary>
    public void openLibao7()
    {
        getCs();

        if (GameData.kaiguan_2 == 1)//打开开关
        {
            SdkControl.onBilling(8);
        }
        else
        {
            libaoOpen = true;
            libaoPlane.SetActive(true);
            libao[6].gameObject.SetActive(true);
            libao[6].localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 关闭新手大礼包
    /// </summary>
    public void closeLibao7()
    {
        libao[6].DOScale(Vector3.zero, 0.01f).SetEase(Ease.InBack).OnComplete(closeLibao);
    }


    /// <summary>
    /// 打开小礼包
    /// </summary>
    public void openLibao8()
    {
        getCs();

        // Ignores kaiguan_2 and always shows the panel, because buyLibao8 grants its rewards
        // without billing.
        libaoOpen = true;
        libaoPlane.SetActive(true);
        libao[7].gameObject.SetActive(true);
        libao[7].localScale = Vector3.one;

    }

    /// <summary>
    /// 关闭小礼包
    /// </summary>
    public void closeLibao8()
    {
        closeLibao8a();
    }

    /// <summary>
    /// Hides pack 8 at once, without a tween, then chains into another pack. If either simulation
    /// flag is set, or guideProgress is 110 or more, it opens pack 7 when kaiguan_7 is 1 and
    /// isBuyXinShouBox is 0, and pack 6 otherwise. For example, progress 120, kaiguan_7 1 and a
    /// bought box opens pack 6. During the guide it only runs the shrink tween, ending in
    /// closeLibao.
    /// </summary>
    void closeLibao8a()
    {
        libao[7].gameObject.SetActive(false);
        libaoPlane.SetActive(false);
        libaoOpen = false;

        if (GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1)
        {
            if (GameData.kaiguan_7 == 1 && GameData.isBuyXinShouBox == 0)
            {
                openLibao7();
            }
            else
            {
                openLibao6();
            }
        }
        //新手引导阶段
        else if (GameData.guideProgress < 110)
        {
            libao[7].DOScale(Vector3.zero, 0.01f).SetEase(Ease.InBack).OnComplete(closeLibao);
        }
        //非新手引导阶段
        else
        {
            if (GameData.kaiguan_7 == 1 && GameData.isBuyXinShouBox == 0)
            {
                openLibao7();
            }
            else
            {
                openLibao6();
            }
        }
    }


    /// <summary>
    /// Shared tween completion. It hides every pack panel, not just the one that closed.
    /// </summary>
    void closeLibao()
    {
        for (int i = 0; i < libao.Length; i++)
        {
            libao[i].gameObject.SetActive(false);
        }
        libaoPlane.SetActive(false);
        libaoOpen = false;

        if (GameHUD.Instance != null)
        {
            LevelControl.isPause = false;
        }
    }

    /// <summary>
    /// Each buyLibaoN uses the same billing id as its openLibaoN on the kaiguan_2 path.
    /// </summary>
    public void buyLibao1()
    {
        SdkControl.onBilling(2);
    }

    public void buyLibao2()
    {
        SdkControl.onBilling(6);
    }

    public void buyLibao3()
    {
        SdkControl.onBilling(10);
    }

    public void buyLibao4()
    {
        SdkControl.onBilling(11);
    }

    public void buyLibao5()
    {
        SdkControl.onBilling(13);
    }

    public void buyLibao6()
    {
        SdkControl.onBilling(9);
    }

    public void buyLibao7()
    {
       SdkControl.onBilling(8);
    }

    /// <summary>
    /// No billing step; the rewards are granted immediately.
    /// </summary>
    public void buyLibao8()
    {
        buyLibaoOK8();
    }

    /// <summary>
    /// 买礼包
    /// </summary>
    public void buyLibaoOK1()
    {
        // Hands the reward to the shop's gold grant with id 2, then closes, which may open shop
        // page 0.
        Shop.Instance.buyGoldOK(2);

        closeLibao1();

    }

    /// <summary>
    /// 买礼包
    /// </summary>
    public void buyLibaoOK2()
    {
        Shop.Instance.buyDiamondOK(2);

        closeLibao2();

    }

    /// <summary>
    /// 买礼包
    /// </summary>
    public void buyLibaoOK3()
    {
        // Grants hero 1 together with its jinzhanBean[2] and qiangxieBean[5] entries and calls
        // setChengjiu for 11 and 12. It then hides the lobby shortcut and notifies Map, each only
        // when that instance exists.
        GameData.Instance.buyHeroOK(1);
        GameBean.jinzhanBean[2].yongyou = 1;
        GameBean.qiangxieBean[5].yongyou = 1;

        GameData.setChengjiu(11, 1, 0);
        GameData.setChengjiu(12, 1, 0);

        closeLibao3();

        if (Lobby.Instance != null)
        {
            Lobby.Instance.libao1.SetActive(false);
        }
        if (Map.Instance != null)
        {
            Map.Instance.buyLibaoOK();
        }

        GameData.Instance.openTips1(parent, "获得林聪套装");
    }

    /// <summary>
    /// 买礼包
    /// </summary>
    public void buyLibaoOK4()
    {
        // Mirrors buyLibaoOK3 for hero 2, with its jinzhanBean[1] and qiangxieBean[6] entries and
        // the libao2 shortcut.
        GameData.Instance.buyHeroOK(2);
        GameBean.jinzhanBean[1].yongyou = 1;
        GameBean.qiangxieBean[6].yongyou = 1;

        GameData.setChengjiu(11, 1, 0);
        GameData.setChengjiu(12, 1, 0);

        closeLibao4();

        if (Lobby.Instance != null)
        {
            Lobby.Instance.libao2.SetActive(false);
        }
        if (Map.Instance != null)
        {
            Map.Instance.buyLibaoOK();
        }

        GameData.Instance.openTips1(parent, "获得张力套装");
    }

    /// <summary>
    /// 买礼包
    /// </summary>
    public void buyLibaoOK5()
    {
        // Grants nothing itself; it only closes the panel.
        closeLibao5();
    }

    /// <summary>
    /// 买礼包
    /// </summary>
    public void buyLibaoOK6()
    {
        // Adds 10 each to item slots 0, 1 and 2. closeLibao6 then runs its guide step before the
        // HUD counters are refreshed.
        GameData.itemData[0].num += 10;
        GameData.itemData[1].num += 10;
        GameData.itemData[2].num += 10;

        GameData.Instance.openTips1(parent, "医疗包" + 10 + ",援护攻击" + 10 + ",手雷" + 10);

        closeLibao6();

        if (GameHUD.Instance!=null)
        {
            GameHUD.Instance.setItemNum();
        }
    }

    /// <summary>
    /// 买礼包
    /// </summary>
    public void buyLibaoOK7()
    {
        // Adds 1000 gold, 100 diamonds and 2 of item 0, then sets isBuyXinShouBox so closeLibao8a
        // stops offering pack 7.
        Gold.setGold(GameData.gold + 1000);
        Diamond.setDiamond(GameData.diamond + 100);
        GameData.itemData[0].num += 2;

        GameData.Instance.openTips1(parent, "金币" + 1000 + ",钻石" + 100 + ",医疗包" + 2);

        GameData.isBuyXinShouBox = 1;

        closeLibao7();
    }

    /// <summary>
    /// 买礼包
    /// </summary>
    public void buyLibaoOK8()
    {
        // closeLibao8 at the end runs closeLibao8a, which can open pack 7 or 6 right away.
        Gold.setGold(GameData.gold + 100);
        Diamond.setDiamond(GameData.diamond + 10);
        GameData.itemData[0].num += 1;

        GameData.Instance.openTips1(parent, "金币" + 100 + ",钻石" + 10 + ",医疗包" + 1);

        closeLibao8();
    }

    /// <summary>
    /// Ids 0 to 2 show a claim panel. Any other id shows only the backdrop plane.
    /// </summary>
    public void openLingqulibao(int id)
    {
        libaoPlane.SetActive(true);
        switch (id)
        {
            case 0:
                yiliaolibao.SetActive(true);
                break;
            case 1:
                zhiyuanlibao.SetActive(true);
                break;
            case 2:
                shouleilibao.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Hides all three claim panels, adds one of item id and saves at once. Without a pack
    /// follow-up, the backdrop stays hidden.
    /// </summary>
    public void closeYiliaolibao(int id)
    {
        yiliaolibao.SetActive(false);
        zhiyuanlibao.SetActive(false);
        shouleilibao.SetActive(false);

        GameData.itemData[id].num++;
        SaveData.save();

        libaoPlane.SetActive(false);

        // When Lobby.libaoID is above 0, rand.Next(0, 3) yields 0, 1 or 2. 0 offers pack 4 unless
        // pifuBean[2] is owned, 1 offers pack 3 unless pifuBean[1] is owned, and 2 or an owned
        // skin opens pack 6. For example, a roll of 1 with pifuBean[1].yongyou at 1 opens pack 6.
        if (Lobby.libaoID > 0)
        {
            switch (rand.Next(0, 3))
            {
                case 0:
                    if (GameBean.pifuBean[2].yongyou == 0)
                    {
                        openLibao4();
                    }
                    else
                    {
                        openLibao6();
                    }
                    break;
                case 1:
                    if (GameBean.pifuBean[1].yongyou == 0)
                    {
                        openLibao3();
                    }
                    else
                    {
                        openLibao6();
                    }
                    break;
                case 2:
                    openLibao6();
                    break;
            }
        }
    }

    #region 代购买


    /// <summary>
    /// Name and price come from SdkControl's tables at index id, with 元 appended to the price. The
    /// remembered method marker is shown again, so the last choice persists between openings.
    /// </summary>
    public void openPay(int id)
    {
        payID = id;
        payObj.SetActive(true);
        itemName.text = SdkControl.payName[id];
        itemPrice.text = SdkControl.payPrice[id] + "元";

        xuanzhong[0].SetActive(false);
        xuanzhong[1].SetActive(false);
        xuanzhong[xuanzhongID].SetActive(true);
    }

    public void closePay()
    {
        payObj.SetActive(false);
        pay = false;
    }

    /// <summary>
    /// 设置购买选项
    /// </summary>
    /// <param name="id">选择的ID</param>
    public void setXuanzhong(int id)
    {
        // Tapping the already selected method bills payID. Tapping the other method only moves the
        // marker, so paying takes a second tap: with xuanzhongID 0, tapping 1 selects it, and
        // tapping 1 again bills.
        if (id == xuanzhongID)
        {
            pay = true;
            SdkControl.onBilling(payID);
        }
        else
        {
            pay = false;
            xuanzhong[xuanzhongID].SetActive(false);
            xuanzhongID = id;
            xuanzhong[xuanzhongID].SetActive(true);
        }
    }
    #endregion
}
