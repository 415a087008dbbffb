using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class GameData : MonoBehaviour
{
    public static string[] addType = new string[] { "生命值","手雷伤害" ,"机甲伤害加成", "近战伤害加成", "血包加成" };
    public static int netWorkState = 0; //0:无网，1有网
    public static int zhangID=0;
    public static int guanID=0;
    public static int guanID_JY = 0;
    public static int guanType = 0;
    public static int power = 0;
    public static int gold = 0;  //金币数量
    public static int diamond = 0; //钻石数量
    public static int useGunID = 0;
    public static int studyGunID = -1;
    public static long ram = 0;
    public static int yinyue=0;
    public static int yinxiao=0;
    public static int[] zaixian;
    public static int[] zaixianLingqu;
    public static int[] zaixianTime = new int[] { 5,15,30,60,90 };
    public static int guideProgress = 0;
    public static int isBuyXinShouBox = 0;
    public static int qiandaoNum = 0; //累计签到次数
    public static int buqianNum = 0; //补签次数
    public static string oneTime = "";
    public static string qiandaoTime = "";
    public static int lianxuqiandaoNum = 0;
    public static int jinriqiandao = 0;//今日是否已签到
    public static int choujiangNum = 50;//完成50次游戏 变可以抽奖
    public GameObject tips;
    public GameObject texingTips;
    private GameObject texingObj;
    public static int[] zhanqiandaoju = new int[] { 100,500,300,600 };
    public static int shenmiIndex = -1;
    public static int fuhuoPrice=200;
    public static int buqianNumMax=7;
    public static int buqianPrice = 20;
    public static int[] zhuangbeilanPrice = new int[] { 500,500};
    public static int liaojichouquPrice1=100;
    public static int liaojichouquPrice2=888;
    public static string serverTime="01/01/2016";
    public static bool isNewDay=false;
    public static string oldMailIDs=string.Empty;
    public static int tryOnMapID=0;
    private static GameData _instance;
    public static GameData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameData>();
            }
            return _instance;
        }
    }
    /*版本控制*/
    public static string oldVer = "1.00.00.000";  //老版本版本号
    public static int kaiguan_1 = 1;   //0黑白界面 1彩色界面
    public static int kaiguan_2;  //0关闭输入验证码复活1开启输入验证码复活
    public static int kaiguan_3;  //0显示商城界面1显示新礼包界面
    public static int kaiguan_4;  //0不显示角色选择界面  1显示角色选择界面
    public static int kaiguan_5;  //0不显示关卡选择界面  1显示关卡选择界面 
    public static int kaiguan_6;  //0加载外网地图图片数据 1加载内部地图图片数据
    public static int kaiguan_7;  //0加载外网临时关卡  1加载内网临时关卡
    public static int kaiguan_8;
    public static int kaiguan_9 = 1;
    public static int kaiguan_10;
    public static int kaiguan_11 = 0;  //0不显示元宝图片1显示元宝图片
    public static int kaiguan_12;  //0不显示成就红点 1显示成就红点
    public static int kaiguan_SDK_other_13 = 0; //0不显示“了解更多”，1显示"了解更多”
    public static int kaiguan_SDK_YD_14 = 0; //0不显示“移动MM计费点”，1显示"移动MM计费点"
    public static int kaiguan_SDK_DX_15 = 0; //0不显示“电信MM计费点”，1显示"电信MM计费点"
    public static int kaiguan_SDK_LT_16 = 0; //0不显示“联通MM计费点”，1显示"联通MM计费点"
    public static int kaiguan_moni1_17 = 0; //0不开启模拟计费，1开启模拟计费
    public static int kaiguan_moni2_18 = 0; //0使用外网模拟计费，1使用内网模拟计费
    public static int kaiguan_yifu_19 = 0; //0显示RMB图片，1显示衣服图片
    public static int kaiguan_qiangjinbi_20 = 0; //0不显示弹冲击波界面，1显示弹冲击波界面
    public static int kaiguan_SDK_MM; //MM计费
    /*版本控制*/

    public static int lenovo = 0;   //0正常版本 1联想版本

    public static List<ItemData> itemData=new List<ItemData>();
    public static List<ZaixianjiangliData> zaixianjiangliData = new List<ZaixianjiangliData>();
    public static List<RenwuData> renwuData = new List<RenwuData>();
    public static List<ChengjiuData> chengjiuData = new List<ChengjiuData>();
    public static List<GoldData> goldData = new List<GoldData>();
    public static List<DiamondData> diamondData = new List<DiamondData>();
    public static List<LevelData> levelData = new List<LevelData>();
    public static List<PifuData> pifuData = new List<PifuData>();
    public static List<JinzhanData> jinzhanData = new List<JinzhanData>();
    public static List<QiangxieData> qiangxieData = new List<QiangxieData>();
    public static List<ChoujiangData> choujiangData = new List<ChoujiangData>();
    public static List<ShenmijiangliData> shenmijiangliData = new List<ShenmijiangliData>();
    public static List<QiandaoData> qiandaoData = new List<QiandaoData>();
    public static List<LianxuqiandaoData> lianxuqiandaoData = new List<LianxuqiandaoData>();
    public static List<string[]> helpData = new List<string[]>();
    public static List<Choujiang1Data> winChoujiang1Data = new List<Choujiang1Data>();
    public static List<Choujiang2Data> winChoujiang2Data = new List<Choujiang2Data>();
    public static List<Choujiang2Data> winChoujiang3Data = new List<Choujiang2Data>();
    public static List<int> enemyStudyHpData = new List<int>();

    public static float heroLevelNum = 1.5f;
    public static List<MailData> mails=new List<MailData>();
    public static List<string> notice=new List<string>();
    public static IDictionary<string, int> mBlock = new Dictionary<string, int>();

    public void Awake()  //程序一运行执行
    {
        if (_instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        else
        {
            _instance = this;
            initData();
            Debug.Log("GameData-->Start");
        }

    }

    // Use this for initialization
    public void Start()   //Awake后执行
    {
    }

    private void initData()
    {
        zaixian = new int[5];
        zaixianLingqu = new int[5];
        loadItem("Item");
        loadZaixianjiangli("Zaixianjiangli");
        loadRenwu("Renwu");
        loadChengjiu("Chengjiu");
        loadGold("Gold");
        loadDiamond("Diamond");
        loadLevel("Level");
        loadJinzhan("Jinzhan");
        loadQiangxie("Qiangxie");
        loadPifu("Pifu");
        loadChoujiang("Choujiang");
        loadShenmijiangli("Shenmijiangli");
        loadQiandao("Qiandao");
        loadLianxuqiandao("Lianxuqiandao");
        loadHelp("Help");
        loadWinChoujiang1("WinChoujiang1");
        loadWinChoujiang2("WinChoujiang2");
        loadWinChoujiang3("WinChoujiang3");
        loadTeshuData("HeroLevel");
        loadScenesBlockData("Block");
        loadEnemyStudyData("enemyStudyHp");
    }

    private void loadItem(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            ItemData var = new ItemData();
            string[] val2 = val[i].Trim().Split('\t');
            var.name = val2[0];
            var.info = val2[1];
            var.type = int.Parse(val2[2]);
            var.id = int.Parse(val2[3]);
            var.useType = int.Parse(val2[4]);
            var.useNum = int.Parse(val2[5]);
            itemData.Add(var);
        }
        Debug.Log("道具长度============="+ itemData.Count);
    }
    private void loadZaixianjiangli(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            ZaixianjiangliData var = new ZaixianjiangliData();
            string[] val2 = val[i].Trim().Split('\t');
            var.name = val2[0];
            var.type = int.Parse(val2[1]);
            var.jilv = int.Parse(val2[2]);
            var.num = int.Parse(val2[3]);
            zaixianjiangliData.Add(var);
        }
        Debug.Log("在线奖励长度============="+ zaixianjiangliData.Count);
    }
    private void loadRenwu(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            RenwuData var = new RenwuData();
            string[] val2 = val[i].Trim().Split('\t');
            var.name = val2[0];
            var.info = val2[1];
            var.type = int.Parse(val2[2]);
            var.id = int.Parse(val2[3]);
            var.xuqiu = int.Parse(val2[4]);
            var.jiangliType = int.Parse(val2[5]);
            var.jiangliID = int.Parse(val2[6]);
            var.jiangliNum = int.Parse(val2[7]);
            renwuData.Add(var);
        }
        Debug.Log("任务长度============="+ renwuData.Count);
    }
    private void loadChengjiu(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            ChengjiuData var = new ChengjiuData();
            string[] val2 = val[i].Trim().Split('\t');
            var.name = val2[0];
            var.info = val2[1];
            var.type = int.Parse(val2[2]);
            var.id = int.Parse(val2[3]);
            var.xuqiu = float.Parse(val2[4]);
            var.jiangliType = int.Parse(val2[5]);
            var.jiangliID = int.Parse(val2[6]);
            var.jiangliNum = int.Parse(val2[7]);
            chengjiuData.Add(var);
        }
        Debug.Log("成就长度============="+ chengjiuData.Count);
    }
    private void loadGold(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            GoldData var = new GoldData();
            string[] val2 = val[i].Trim().Split('\t');
            var.num = int.Parse(val2[0]);
            var.price = int.Parse(val2[1]);
            var.tuijian = int.Parse(val2[2]);
            var.info = val2[3];
            goldData.Add(var);
        }
        Debug.Log("金币商城长度============="+ goldData.Count);
    }
    private void loadDiamond(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            DiamondData var = new DiamondData();
            string[] val2 = val[i].Trim().Split('\t');
            var.num = int.Parse(val2[0]);
            var.price = int.Parse(val2[1]);
            var.tuijian = int.Parse(val2[2]);
            var.info = val2[3];
            diamondData.Add(var);
        }
        Debug.Log("钻石商城长度============="+ diamondData.Count);
    }
    private void loadLevel(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            LevelData var = new LevelData();
            string[] val2 = val[i].Trim().Split('\t');
            var.name = val2[0];
            var.info = val2[1];
            var.type = int.Parse(val2[2]);
            var.power = int.Parse(val2[3]);
            var.zhang = int.Parse(val2[4]);
            var.jie = int.Parse(val2[5]);
            var.mubiao = int.Parse(val2[6]);
            levelData.Add(var);
        }
        Debug.Log("关卡长度============="+ levelData.Count);

    }
    private void loadJinzhan(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            JinzhanData var = new JinzhanData();
            string[] val2 = val[i].Trim().Split('\t');
            var.name = val2[0];
            var.info = val2[1];
            var.pinzhi = int.Parse(val2[2]);
            var.att = new int[val2[3].Trim().Split(',').Length];
            for (int j = 0; j < val2[3].Trim().Split(',').Length; j++)
            {
                var.att[j] = int.Parse(val2[3].Trim().Split(',')[j]);
            }
            var.texing = int.Parse(val2[4]);
            var.upPrice = new int[val2[5].Trim().Split(',').Length];
            for (int j = 0; j < val2[5].Trim().Split(',').Length; j++)
            {
                var.upPrice[j] = int.Parse(val2[5].Trim().Split(',')[j]);
            }
            var.buyType = int.Parse(val2[6]);
            var.buyPrice = int.Parse(val2[7]);
            var.crit = int.Parse(val2[8]);
            var.upPriceType = int.Parse(val2[9]);
            var.power = new int[val2[10].Trim().Split(',').Length];
            for (int j = 0; j < val2[10].Trim().Split(',').Length; j++)
            {
                var.power[j] = int.Parse(val2[10].Trim().Split(',')[j]);
            }
            jinzhanData.Add(var);
        }
        Debug.Log("近战武器长度============="+ jinzhanData.Count);
    }
    private void loadQiangxie(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            QiangxieData var = new QiangxieData();
            string[] val2 = val[i].Trim().Split('\t');
            var.name = val2[0];
            var.info = val2[1];
            var.pinzhi = int.Parse(val2[2]);
            var.att = new int[val2[3].Trim().Split(',').Length];
            for (int j = 0; j < val2[3].Trim().Split(',').Length; j++)
            {
                var.att[j] = int.Parse(val2[3].Trim().Split(',')[j]);
            }
            var.texing = int.Parse(val2[4]);
            var.upPrice = new int[val2[5].Trim().Split(',').Length];
            for (int j = 0; j < val2[5].Trim().Split(',').Length; j++)
            {
                var.upPrice[j] = int.Parse(val2[5].Trim().Split(',')[j]);
            }
            var.shesu = float.Parse(val2[6]);
            var.buyType = int.Parse(val2[7]);
            var.buyPrice = int.Parse(val2[8]);
            var.crit = int.Parse(val2[9]);
            var.upPriceType = int.Parse(val2[10]);
            var.power = new int[val2[11].Trim().Split(',').Length];
            for (int j = 0; j < val2[11].Trim().Split(',').Length; j++)
            {
                var.power[j] = int.Parse(val2[11].Trim().Split(',')[j]);
            }
            qiangxieData.Add(var);
        }
        Debug.Log("枪械长度============="+ qiangxieData.Count);
    }
    private void loadPifu(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            PifuData var = new PifuData();
            string[] val2 = val[i].Trim().Split('\t');
            var.name = val2[0];
            var.info = val2[1];
            var.pinzhi = int.Parse(val2[2]);
            var.addType = new int[val2[3].Trim().Split(',').Length];
            for (int j = 0; j < val2[3].Trim().Split(',').Length; j++)
            {
                var.addType[j] = int.Parse(val2[3].Trim().Split(',')[j]);
            }
            var.addNum = new int[val2[4].Trim().Split('~').Length, 6];
           
            for (int j = 0; j < val2[4].Trim().Split('~').Length; j++)
            {
                string[] str1 = val2[4].Trim().Split('~')[j].Trim().Split(',');
                for (int k = 0; k < str1.Length; k++)
                {
                    var.addNum[j, k] = int.Parse(str1[k]);
                }
            }
            var.upPrice = new int[val2[5].Trim().Split(',').Length];
            for (int j = 0; j < val2[5].Trim().Split(',').Length; j++)
            {
                var.upPrice[j] = int.Parse(val2[5].Trim().Split(',')[j]);
            }
            var.buyType = int.Parse(val2[6]);
            var.buyPrice = int.Parse(val2[7]);
            var.upPriceType = int.Parse(val2[8]);
            var.power = new int[val2[9].Trim().Split(',').Length];
            for (int j = 0; j < val2[9].Trim().Split(',').Length; j++)
            {
                var.power[j] = int.Parse(val2[9].Trim().Split(',')[j]);
            }
            pifuData.Add(var);
        }
        Debug.Log("皮肤长度============="+ pifuData.Count);
    }
    private void loadChoujiang(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            ChoujiangData var = new ChoujiangData();
            string[] val2 = val[i].Trim().Split('\t');
            var.type = int.Parse(val2[0]);
            var.id = int.Parse(val2[1]);
            var.num = int.Parse(val2[2]);
            var.jilv = int.Parse(val2[3]);
            choujiangData.Add(var);
        }
        Debug.Log("抽奖长度============="+ choujiangData.Count);
    }
    private void loadShenmijiangli(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            ShenmijiangliData var = new ShenmijiangliData();
            string[] val2 = val[i].Trim().Split('\t');
            var.type = int.Parse(val2[0]);
            var.id = int.Parse(val2[1]);
            var.info = val2[2];
            var.num = int.Parse(val2[3]);
            shenmijiangliData.Add(var);
        }
        Debug.Log("神秘奖励长度============="+ shenmijiangliData.Count);
    }
    private void loadQiandao(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            QiandaoData var = new QiandaoData();
            string[] val2 = val[i].Trim().Split('\t');
            var.type = int.Parse(val2[0]);
            var.num = int.Parse(val2[1]);
            qiandaoData.Add(var);
        }
        Debug.Log("签到长度============="+ qiandaoData.Count);
    }
    private void loadLianxuqiandao(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            LianxuqiandaoData var = new LianxuqiandaoData();
            string[] val2 = val[i].Trim().Split('\t');
            var.type = int.Parse(val2[0]);
            var.num = int.Parse(val2[1]);
            lianxuqiandaoData.Add(var);
        }
        Debug.Log("连续签到长度============="+ lianxuqiandaoData.Count);
    }
    private void loadHelp(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            string[] var = new string[2];
            string[] val2 = val[i].Trim().Split('\t');
            var[0] = val2[0];
            var[1] = val2[1];
            helpData.Add(var);
        }
        Debug.Log("帮助信息长度============="+ helpData.Count);
    }
    private void loadWinChoujiang1(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            Choujiang1Data var = new Choujiang1Data();
            string[] val2 = val[i].Trim().Split('\t');
            var.zhang1ID = int.Parse(val2[0]);
            var.zhang2ID = int.Parse(val2[2]);
            var.zhang3ID = int.Parse(val2[4]);
            var.zhang4ID = int.Parse(val2[6]);
            var.zhang1Num = new int[val2[1].Trim().Split(',').Length];
            for (int j = 0; j < val2[1].Trim().Split(',').Length; j++)
            {
                var.zhang1Num[j] = int.Parse(val2[1].Trim().Split(',')[j]);
            }
            var.zhang2Num = new int[val2[3].Trim().Split(',').Length];
            for (int j = 0; j < val2[3].Trim().Split(',').Length; j++)
            {
                var.zhang2Num[j] = int.Parse(val2[3].Trim().Split(',')[j]);
            }
            var.zhang3Num = new int[val2[5].Trim().Split(',').Length];
            for (int j = 0; j < val2[5].Trim().Split(',').Length; j++)
            {
                var.zhang3Num[j] = int.Parse(val2[5].Trim().Split(',')[j]);
            }
            var.zhang4Num = new int[val2[7].Trim().Split(',').Length];
            for (int j = 0; j < val2[7].Trim().Split(',').Length; j++)
            {
                var.zhang4Num[j] = int.Parse(val2[7].Trim().Split(',')[j]);
            }
            winChoujiang1Data.Add(var);
        }
        Debug.Log("战斗胜利抽奖数据1============="+ winChoujiang1Data.Count);
    }
    private void loadWinChoujiang2(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            Choujiang2Data var = new Choujiang2Data();
            string[] val2 = val[i].Trim().Split('\t');
            var.id = int.Parse(val2[0]);
            var.pinzhi = int.Parse(val2[1]);
            var.jiazhi = int.Parse(val2[2]);
            winChoujiang2Data.Add(var);
        }
        Debug.Log("战斗胜利抽奖数据2============="+ winChoujiang2Data.Count);
    }
    private void loadWinChoujiang3(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            Choujiang2Data var = new Choujiang2Data();
            string[] val2 = val[i].Trim().Split('\t');
            var.id = int.Parse(val2[0]);
            var.pinzhi = int.Parse(val2[1]);
            var.jiazhi = int.Parse(val2[2]);
            winChoujiang3Data.Add(var);
        }
        Debug.Log("战斗胜利抽奖数据3============="+ winChoujiang3Data.Count);
    }
    private void loadTeshuData(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            string[] val2 = val[i].Trim().Split('\t');
            heroLevelNum =float.Parse(val2[1]);
        }
    }
    private void loadScenesBlockData(string txt)
    {
        mBlock.Clear();
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for(int i=1;i<val.Length;i++)
        {
            string[] val2 = val[i].Split('\t');
            mBlock.Add(val2[0], int.Parse(val2[1]));
        }
    }
    
    private void loadEnemyStudyData(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] val = MyTools.splitTxt(str);
        for (int i = 1; i < val.Length; i++)
        {
            string[] val2 = val[i].Trim().Split('\t');
            enemyStudyHpData.Add(int.Parse(val2[1]));
        }
        Debug.Log("敌人教学HP数据============="+ enemyStudyHpData.Count);
    }
    public static void setRenwu(int type, int num)
    {
        int val = 0;
        for (int i = 0; i < GameBean.renwuBean.Count; i++)
        {
            if (renwuData[GameBean.renwuBean[i].index].type == type && GameBean.renwuBean[i].lingqu == 0 && GameBean.renwuBean[i].jindu < renwuData[GameBean.renwuBean[i].index].xuqiu)
            {
                GameBean.renwuBean[i].jindu += num;
                val = 1;
                if (GameBean.renwuBean[i].jindu >= renwuData[GameBean.renwuBean[i].index].xuqiu)
                {
                    GameBean.renwuBean[i].jindu = renwuData[GameBean.renwuBean[i].index].xuqiu;
                    val = 2;
                    if (Lobby.Instance != null)
                    {
                        Lobby.Instance.setHongdian(0);
                    }
                }
            }
        }
        if (val > 0)
        {
            SaveData.save();
        }
    }
    public static void setChengjiu(int type, int num, int zhangID = 0)
    {
        int val = 0;
        switch (type)
        {
            case 0:
                for (int i = 0; i < GameBean.chengjiuBean.Count; i++)
                {
                    if (chengjiuData[i].type == type && GameBean.chengjiuBean[i].lingqu == 0 && GameBean.chengjiuBean[i].jindu < chengjiuData[i].xuqiu && i == zhangID)
                    {
                        GameBean.chengjiuBean[i].jindu += num;
                        val = 1;
                        if (GameBean.chengjiuBean[i].jindu >= chengjiuData[i].xuqiu)
                        {
                            GameBean.chengjiuBean[i].jindu = chengjiuData[i].xuqiu;
                            val = 2;
                            if (Lobby.Instance != null)
                            {
                                Lobby.Instance.setHongdian(0);
                            }
                        }
                    }
                }
                break;
            case 1:
                for (int i = 0; i < GameBean.chengjiuBean.Count; i++)
                {
                    if (chengjiuData[i].type == type && GameBean.chengjiuBean[i].lingqu == 0 && GameBean.chengjiuBean[i].jindu < chengjiuData[i].xuqiu && i - 4 == zhangID)
                    {
                        GameBean.chengjiuBean[i].jindu += num;
                        val = 1;
                        if (GameBean.chengjiuBean[i].jindu >= chengjiuData[i].xuqiu)
                        {
                            GameBean.chengjiuBean[i].jindu = chengjiuData[i].xuqiu;
                            val = 2;
                            if (Lobby.Instance != null)
                            {
                                Lobby.Instance.setHongdian(0);
                            }
                        }
                    }
                }
                break;
            default:
                for (int i = 0; i < GameBean.chengjiuBean.Count; i++)
                {
                    if (chengjiuData[i].type == type && GameBean.chengjiuBean[i].lingqu == 0 && GameBean.chengjiuBean[i].jindu < chengjiuData[i].xuqiu)
                    {
                        GameBean.chengjiuBean[i].jindu += num;
                        val = 1;
                        if (GameBean.chengjiuBean[i].jindu >= chengjiuData[i].xuqiu)
                        {
                            GameBean.chengjiuBean[i].jindu = chengjiuData[i].xuqiu;
                            val = 2;
                            if (Lobby.Instance != null)
                            {
                                Lobby.Instance.setHongdian(0);
                            }
                        }
                    }
                }
                break;
        }
        if (val > 0)
        {
            SaveData.save();
        }
    }
    public static void openGold()
    {
        if (GameData.kaiguan_3 == 1)
        {
            Libao.Instance.openLibao1();
        }
        else
        {
            Shop.Instance.openShop(0);
        }
    }
    public static void openDiamond()
    {
        if (GameData.kaiguan_3 == 1)
        {
            Libao.Instance.openLibao2();
        }
        else
        {
            Shop.Instance.openShop(1);
        }
    }

    public void openTips(string str)
    {
        GameObject tipsObj = Instantiate(tips, Vector3.zero, Quaternion.identity);
        tipsObj.transform.parent = getParent();
        tipsObj.transform.localScale = new Vector3(1, 1, 1);
        tipsObj.GetComponent<RectTransform>().localPosition = new Vector3(0, 100, 0);
        tipsObj.GetComponent<RectTransform>().DOAnchorPosY(300, 1.5f, false).SetEase(Ease.InExpo);
        tipsObj.transform.GetChild(0).GetComponent<Text>().text = str;
        Destroy(tipsObj, 2f);
    }
    public void openTips1(Transform parent,string str)
    {
        GameObject tipsObj = Instantiate(tips, Vector3.zero, Quaternion.identity);
        tipsObj.transform.parent = parent;
        tipsObj.transform.localScale = new Vector3(1, 1, 1);
        tipsObj.GetComponent<RectTransform>().localPosition = new Vector3(0, 100, 0);
        tipsObj.GetComponent<RectTransform>().DOAnchorPosY(300, 1.5f, false).SetEase(Ease.InExpo);
        tipsObj.transform.GetChild(0).GetComponent<Text>().text = str;
        Destroy(tipsObj, 2f);
    }
    public void openTexingTips(Transform parent, string str)
    {
        texingObj = Instantiate(texingTips, Vector3.zero, Quaternion.identity);
        texingObj.transform.parent = parent;
        texingObj.transform.localScale = new Vector3(1, 1, 1);
        texingObj.GetComponent<RectTransform>().localPosition = new Vector3(0, 40, 0);
        texingObj.transform.GetChild(0).GetComponent<Text>().text = str;
    }
    public void closeTexingTips()
    {
        Destroy(texingObj);
    }

    public static void setYinyue(Toggle toggle)
    {
        Music.Instance().playSound(0);
        if (toggle.isOn)
        {
            yinyue = 1;
            Music.Instance().playMusic(Music.musicID);
        }
        else
        {
            Music.Instance().PauseMusic();
            yinyue = 0;
        }
        SaveData.save();
    }
    public static void setYinxiao(Toggle toggle)
    {
        Music.Instance().playSound(0);
        if (toggle.isOn)
        {
            yinxiao = 1;
        }
        else
        {
            yinxiao = 0;
        }
        SaveData.save();
    }
    public static Color getColor()
    {
        Color color = new Color(1, 1, 1, 1);
        if (GameData.kaiguan_1 == 1)
        {
            color = new Color(1, 1, 1, 1);
        }
        else
        {
            color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        return color;
    }
    public static Transform getParent()
    {
        Transform parent = null;
        if (StartHUD.Instance != null)
        {
            parent = StartHUD.Instance.parent;
        }
        else if (Lobby.Instance != null)
        {
            parent = Lobby.Instance.parent;
        }
        else if (Map.Instance != null)
        {
            parent = Map.Instance.parent;
        }
        else if (GameHUD.Instance != null)
        {
            parent = GameHUD.Instance.parent;
        }
        return parent;       
    }
    public void addOldMailID(int id)
    {
        if (oldMailIDs.Equals(string.Empty))
        {
            oldMailIDs += ""+string.Empty  + id;
        }
        else
        {
            string[] ids = oldMailIDs.Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                if (id == int.Parse(ids[i]))
                {
                    return;
                }
            }
            oldMailIDs += "," +  id;
        }

    }
    public void buyHeroOK(int id)
    {
        GameBean.pifuBean[id].yongyou = 1;
        if (Lobby.Instance != null)
        {
            Lobby.Instance.jiesuoHeroTexiao.Play();
            Lobby.Instance.showUpdateHero();        
        }
        SaveData.save();
    }
}
