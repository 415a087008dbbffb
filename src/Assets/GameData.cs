/*
 * Holds the game's global state in static fields and fills static lists from tab-separated text
 * tables when the first instance wakes. Awake keeps one instance and runs initData, which sizes
 * the zaixian arrays and calls each loader; every loader reads a named text through MyTools, skips
 * the header row and parses cells by column position. Static helpers advance task and achievement
 * progress stored in GameBean up to the limits in renwuData and chengjiuData, light the Lobby red
 * dot when a goal is reached, and persist through SaveData.save. Instance methods spawn tip
 * prefabs under the UI parent chosen by getParent, while other helpers toggle sound settings,
 * route shop opening on kaiguan_3 and record seen mail ids.
 */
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
    /// <summary>
    /// Five thresholds, the same length as the zaixian and zaixianLingqu arrays that initData
    /// allocates with five slots each.
    /// </summary>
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
    /// <summary>
    /// Only the most recent object created by openTexingTips is kept here, and closeTexingTips
    /// destroys just that one.
    /// </summary>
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
    /// <summary>
    /// Backing field for Instance; Awake sets it to the first GameData that wakes and destroys any
    /// later one.
    /// </summary>
    private static GameData _instance;
    /// <summary>
    /// Lazily searches the scene with FindObjectOfType when no instance is cached yet, so it
    /// returns null if no GameData exists.
    /// </summary>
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

    /// <summary>
    /// Every table list below is filled once by initData with rows in file order, so list index n
    /// corresponds to data row n + 1 of its text (row 0 is the header).
    /// </summary>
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

    /// <summary>
    /// Default used when the HeroLevel table has no data rows; otherwise loadTeshuData overwrites
    /// it.
    /// </summary>
    public static float heroLevelNum = 1.5f;
    public static List<MailData> mails=new List<MailData>();
    public static List<string> notice=new List<string>();
    /// <summary>
    /// Keyed by the first cell of each Block row, with the second cell parsed as the value;
    /// loadScenesBlockData clears it before refilling.
    /// </summary>
    public static IDictionary<string, int> mBlock = new Dictionary<string, int>();

    /// <summary>
    /// Guarantees a single live GameData: a second instance destroys its own GameObject immediately
    /// and returns before initData, so the static lists are never loaded twice by this path.
    /// </summary>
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

    /// <summary>
    /// Allocates the five-slot zaixian arrays and then runs every table loader; each loader appends
    /// to its static list, so calling this again would duplicate entries in all lists except
    /// mBlock.
    /// </summary>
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

    /// <summary>
    /// Each data row must have at least six tab-separated cells; cells 2 to 5 go through int.Parse,
    /// which throws FormatException on non-numeric text and stops the remaining loads in initData.
    /// </summary>
    private void loadItem(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        // Starts at 1 because row 0 of each table is a header; the same pattern holds in every
        // loader below.
        for (int i = 1; i < rows.Length; i++)
        {
            ItemData data = new ItemData();
            string[] cells = rows[i].Trim().Split('\t');
            data.name = cells[0];
            data.info = cells[1];
            data.type = int.Parse(cells[2]);
            data.id = int.Parse(cells[3]);
            data.useType = int.Parse(cells[4]);
            data.useNum = int.Parse(cells[5]);
            itemData.Add(data);
        }
        Debug.Log("道具长度============="+ itemData.Count);
    }
    /// <summary>
    /// Four columns per row: name text followed by three integer cells.
    /// </summary>
    private void loadZaixianjiangli(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            ZaixianjiangliData data = new ZaixianjiangliData();
            string[] cells = rows[i].Trim().Split('\t');
            data.name = cells[0];
            data.type = int.Parse(cells[1]);
            data.jilv = int.Parse(cells[2]);
            data.num = int.Parse(cells[3]);
            zaixianjiangliData.Add(data);
        }
        Debug.Log("在线奖励长度============="+ zaixianjiangliData.Count);
    }
    /// <summary>
    /// Eight columns per row; xuqiu in cell 4 is the target that setRenwu caps progress at.
    /// </summary>
    private void loadRenwu(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            RenwuData data = new RenwuData();
            string[] cells = rows[i].Trim().Split('\t');
            data.name = cells[0];
            data.info = cells[1];
            data.type = int.Parse(cells[2]);
            data.id = int.Parse(cells[3]);
            data.xuqiu = int.Parse(cells[4]);
            data.jiangliType = int.Parse(cells[5]);
            data.jiangliID = int.Parse(cells[6]);
            data.jiangliNum = int.Parse(cells[7]);
            renwuData.Add(data);
        }
        Debug.Log("任务长度============="+ renwuData.Count);
    }
    /// <summary>
    /// Same column layout as loadRenwu, except xuqiu is parsed as a float and serves as the cap
    /// used by setChengjiu.
    /// </summary>
    private void loadChengjiu(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            ChengjiuData data = new ChengjiuData();
            string[] cells = rows[i].Trim().Split('\t');
            data.name = cells[0];
            data.info = cells[1];
            data.type = int.Parse(cells[2]);
            data.id = int.Parse(cells[3]);
            data.xuqiu = float.Parse(cells[4]);
            data.jiangliType = int.Parse(cells[5]);
            data.jiangliID = int.Parse(cells[6]);
            data.jiangliNum = int.Parse(cells[7]);
            chengjiuData.Add(data);
        }
        Debug.Log("成就长度============="+ chengjiuData.Count);
    }
    /// <summary>
    /// Shop rows begin with numeric cells and end with a text cell in column 3; loadDiamond uses
    /// the identical layout.
    /// </summary>
    private void loadGold(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            GoldData data = new GoldData();
            string[] cells = rows[i].Trim().Split('\t');
            data.num = int.Parse(cells[0]);
            data.price = int.Parse(cells[1]);
            data.tuijian = int.Parse(cells[2]);
            data.info = cells[3];
            goldData.Add(data);
        }
        Debug.Log("金币商城长度============="+ goldData.Count);
    }
    private void loadDiamond(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            DiamondData data = new DiamondData();
            string[] cells = rows[i].Trim().Split('\t');
            data.num = int.Parse(cells[0]);
            data.price = int.Parse(cells[1]);
            data.tuijian = int.Parse(cells[2]);
            data.info = cells[3];
            diamondData.Add(data);
        }
        Debug.Log("钻石商城长度============="+ diamondData.Count);
    }
    /// <summary>
    /// Seven columns per row: two text cells followed by five integer cells.
    /// </summary>
    private void loadLevel(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            LevelData data = new LevelData();
            string[] cells = rows[i].Trim().Split('\t');
            data.name = cells[0];
            data.info = cells[1];
            data.type = int.Parse(cells[2]);
            data.power = int.Parse(cells[3]);
            data.zhang = int.Parse(cells[4]);
            data.jie = int.Parse(cells[5]);
            data.mubiao = int.Parse(cells[6]);
            levelData.Add(data);
        }
        Debug.Log("关卡长度============="+ levelData.Count);

    }
    /// <summary>
    /// Columns 3, 5 and 10 hold comma-separated integer lists whose array length equals the number
    /// of pieces, for example "10,20,30" gives att = {10, 20, 30}.
    /// </summary>
    private void loadJinzhan(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            JinzhanData data = new JinzhanData();
            string[] cells = rows[i].Trim().Split('\t');
            data.name = cells[0];
            data.info = cells[1];
            data.pinzhi = int.Parse(cells[2]);
            // The cell is split again on every loop pass; the result is the same each time, so
            // array size and index stay aligned.
            data.att = new int[cells[3].Trim().Split(',').Length];
            for (int j = 0; j < cells[3].Trim().Split(',').Length; j++)
            {
                data.att[j] = int.Parse(cells[3].Trim().Split(',')[j]);
            }
            data.texing = int.Parse(cells[4]);
            data.upPrice = new int[cells[5].Trim().Split(',').Length];
            for (int j = 0; j < cells[5].Trim().Split(',').Length; j++)
            {
                data.upPrice[j] = int.Parse(cells[5].Trim().Split(',')[j]);
            }
            data.buyType = int.Parse(cells[6]);
            data.buyPrice = int.Parse(cells[7]);
            data.crit = int.Parse(cells[8]);
            data.upPriceType = int.Parse(cells[9]);
            data.power = new int[cells[10].Trim().Split(',').Length];
            for (int j = 0; j < cells[10].Trim().Split(',').Length; j++)
            {
                data.power[j] = int.Parse(cells[10].Trim().Split(',')[j]);
            }
            jinzhanData.Add(data);
        }
        Debug.Log("近战武器长度============="+ jinzhanData.Count);
    }
    /// <summary>
    /// Uses the same layout as loadJinzhan but inserts the float shesu at column 6, which shifts
    /// buyType, buyPrice, crit, upPriceType and the power list one column to the right.
    /// </summary>
    private void loadQiangxie(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            QiangxieData data = new QiangxieData();
            string[] cells = rows[i].Trim().Split('\t');
            data.name = cells[0];
            data.info = cells[1];
            data.pinzhi = int.Parse(cells[2]);
            data.att = new int[cells[3].Trim().Split(',').Length];
            for (int j = 0; j < cells[3].Trim().Split(',').Length; j++)
            {
                data.att[j] = int.Parse(cells[3].Trim().Split(',')[j]);
            }
            data.texing = int.Parse(cells[4]);
            data.upPrice = new int[cells[5].Trim().Split(',').Length];
            for (int j = 0; j < cells[5].Trim().Split(',').Length; j++)
            {
                data.upPrice[j] = int.Parse(cells[5].Trim().Split(',')[j]);
            }
            data.shesu = float.Parse(cells[6]);
            data.buyType = int.Parse(cells[7]);
            data.buyPrice = int.Parse(cells[8]);
            data.crit = int.Parse(cells[9]);
            data.upPriceType = int.Parse(cells[10]);
            data.power = new int[cells[11].Trim().Split(',').Length];
            for (int j = 0; j < cells[11].Trim().Split(',').Length; j++)
            {
                data.power[j] = int.Parse(cells[11].Trim().Split(',')[j]);
            }
            qiangxieData.Add(data);
        }
        Debug.Log("枪械长度============="+ qiangxieData.Count);
    }
    /// <summary>
    /// Column 4 is a list of '~'-separated groups, each a comma-separated integer list, stored in a
    /// two-dimensional array with six slots per group.
    /// </summary>
    private void loadPifu(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            PifuData data = new PifuData();
            string[] cells = rows[i].Trim().Split('\t');
            data.name = cells[0];
            data.info = cells[1];
            data.pinzhi = int.Parse(cells[2]);
            data.addType = new int[cells[3].Trim().Split(',').Length];
            for (int j = 0; j < cells[3].Trim().Split(',').Length; j++)
            {
                data.addType[j] = int.Parse(cells[3].Trim().Split(',')[j]);
            }
            // One row per '~' group and six columns each; for "1,2~3,4" this gives a 2 by 6 array
            // whose first row is 1,2,0,0,0,0, and a group with more than six values throws
            // IndexOutOfRangeException.
            data.addNum = new int[cells[4].Trim().Split('~').Length, 6];
           
            for (int j = 0; j < cells[4].Trim().Split('~').Length; j++)
            {
                string[] str1 = cells[4].Trim().Split('~')[j].Trim().Split(',');
                for (int k = 0; k < str1.Length; k++)
                {
                    data.addNum[j, k] = int.Parse(str1[k]);
                }
            }
            data.upPrice = new int[cells[5].Trim().Split(',').Length];
            for (int j = 0; j < cells[5].Trim().Split(',').Length; j++)
            {
                data.upPrice[j] = int.Parse(cells[5].Trim().Split(',')[j]);
            }
            data.buyType = int.Parse(cells[6]);
            data.buyPrice = int.Parse(cells[7]);
            data.upPriceType = int.Parse(cells[8]);
            data.power = new int[cells[9].Trim().Split(',').Length];
            for (int j = 0; j < cells[9].Trim().Split(',').Length; j++)
            {
                data.power[j] = int.Parse(cells[9].Trim().Split(',')[j]);
            }
            pifuData.Add(data);
        }
        Debug.Log("皮肤长度============="+ pifuData.Count);
    }
    /// <summary>
    /// Four integer columns per row, in the order type, id, num, jilv.
    /// </summary>
    private void loadChoujiang(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            ChoujiangData data = new ChoujiangData();
            string[] cells = rows[i].Trim().Split('\t');
            data.type = int.Parse(cells[0]);
            data.id = int.Parse(cells[1]);
            data.num = int.Parse(cells[2]);
            data.jilv = int.Parse(cells[3]);
            choujiangData.Add(data);
        }
        Debug.Log("抽奖长度============="+ choujiangData.Count);
    }
    /// <summary>
    /// Unlike loadChoujiang, column 2 here is text and num moves to column 3.
    /// </summary>
    private void loadShenmijiangli(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            ShenmijiangliData data = new ShenmijiangliData();
            string[] cells = rows[i].Trim().Split('\t');
            data.type = int.Parse(cells[0]);
            data.id = int.Parse(cells[1]);
            data.info = cells[2];
            data.num = int.Parse(cells[3]);
            shenmijiangliData.Add(data);
        }
        Debug.Log("神秘奖励长度============="+ shenmijiangliData.Count);
    }
    /// <summary>
    /// Two integer columns per row; loadLianxuqiandao reads the same layout into its own list.
    /// </summary>
    private void loadQiandao(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            QiandaoData data = new QiandaoData();
            string[] cells = rows[i].Trim().Split('\t');
            data.type = int.Parse(cells[0]);
            data.num = int.Parse(cells[1]);
            qiandaoData.Add(data);
        }
        Debug.Log("签到长度============="+ qiandaoData.Count);
    }
    private void loadLianxuqiandao(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            LianxuqiandaoData data = new LianxuqiandaoData();
            string[] cells = rows[i].Trim().Split('\t');
            data.type = int.Parse(cells[0]);
            data.num = int.Parse(cells[1]);
            lianxuqiandaoData.Add(data);
        }
        Debug.Log("连续签到长度============="+ lianxuqiandaoData.Count);
    }
    /// <summary>
    /// Each entry is a two-string array holding the first two cells of the row.
    /// </summary>
    private void loadHelp(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            string[] data = new string[2];
            string[] cells = rows[i].Trim().Split('\t');
            data[0] = cells[0];
            data[1] = cells[1];
            helpData.Add(data);
        }
        Debug.Log("帮助信息长度============="+ helpData.Count);
    }
    /// <summary>
    /// Columns alternate between a single integer id and a comma-separated list: ids sit in cells
    /// 0, 2, 4 and 6, and the matching lists in cells 1, 3, 5 and 7.
    /// </summary>
    private void loadWinChoujiang1(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            Choujiang1Data data = new Choujiang1Data();
            string[] cells = rows[i].Trim().Split('\t');
            data.zhang1ID = int.Parse(cells[0]);
            data.zhang2ID = int.Parse(cells[2]);
            data.zhang3ID = int.Parse(cells[4]);
            data.zhang4ID = int.Parse(cells[6]);
            data.zhang1Num = new int[cells[1].Trim().Split(',').Length];
            for (int j = 0; j < cells[1].Trim().Split(',').Length; j++)
            {
                data.zhang1Num[j] = int.Parse(cells[1].Trim().Split(',')[j]);
            }
            data.zhang2Num = new int[cells[3].Trim().Split(',').Length];
            for (int j = 0; j < cells[3].Trim().Split(',').Length; j++)
            {
                data.zhang2Num[j] = int.Parse(cells[3].Trim().Split(',')[j]);
            }
            data.zhang3Num = new int[cells[5].Trim().Split(',').Length];
            for (int j = 0; j < cells[5].Trim().Split(',').Length; j++)
            {
                data.zhang3Num[j] = int.Parse(cells[5].Trim().Split(',')[j]);
            }
            data.zhang4Num = new int[cells[7].Trim().Split(',').Length];
            for (int j = 0; j < cells[7].Trim().Split(',').Length; j++)
            {
                data.zhang4Num[j] = int.Parse(cells[7].Trim().Split(',')[j]);
            }
            winChoujiang1Data.Add(data);
        }
        Debug.Log("战斗胜利抽奖数据1============="+ winChoujiang1Data.Count);
    }
    /// <summary>
    /// Three integer columns per row; loadWinChoujiang3 parses the same layout into
    /// winChoujiang3Data.
    /// </summary>
    private void loadWinChoujiang2(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            Choujiang2Data data = new Choujiang2Data();
            string[] cells = rows[i].Trim().Split('\t');
            data.id = int.Parse(cells[0]);
            data.pinzhi = int.Parse(cells[1]);
            data.jiazhi = int.Parse(cells[2]);
            winChoujiang2Data.Add(data);
        }
        Debug.Log("战斗胜利抽奖数据2============="+ winChoujiang2Data.Count);
    }
    private void loadWinChoujiang3(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            Choujiang2Data data = new Choujiang2Data();
            string[] cells = rows[i].Trim().Split('\t');
            data.id = int.Parse(cells[0]);
            data.pinzhi = int.Parse(cells[1]);
            data.jiazhi = int.Parse(cells[2]);
            winChoujiang3Data.Add(data);
        }
        Debug.Log("战斗胜利抽奖数据3============="+ winChoujiang3Data.Count);
    }
    /// <summary>
    /// Only cell 1 is read and each row overwrites heroLevelNum, so the last data row's value is
    /// the one that remains.
    /// </summary>
    private void loadTeshuData(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            string[] cells = rows[i].Trim().Split('\t');
            heroLevelNum =float.Parse(cells[1]);
        }
    }
    /// <summary>
    /// Rows are split without Trim, unlike the other loaders; a key repeated in the first column
    /// makes Dictionary.Add throw ArgumentException.
    /// </summary>
    private void loadScenesBlockData(string txt)
    {
        mBlock.Clear();
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for(int i=1;i<rows.Length;i++)
        {
            string[] cells = rows[i].Split('\t');
            mBlock.Add(cells[0], int.Parse(cells[1]));
        }
    }
    
    /// <summary>
    /// Keeps only cell 1 of each row, so enemyStudyHpData index n holds the value from data row n +
    /// 1.
    /// </summary>
    private void loadEnemyStudyData(string txt)
    {
        string str = MyTools.loadTxt(txt);
        string[] rows = MyTools.splitTxt(str);
        for (int i = 1; i < rows.Length; i++)
        {
            string[] cells = rows[i].Trim().Split('\t');
            enemyStudyHpData.Add(int.Parse(cells[1]));
        }
        Debug.Log("敌人教学HP数据============="+ enemyStudyHpData.Count);
    }
    /// <summary>
    /// Each renwuBean entry points to its renwuData row through index; only unclaimed entries
    /// (lingqu 0) of the given type that are below xuqiu advance. Progress is capped at xuqiu: with
    /// xuqiu 10, jindu 8 and num 5 the sum 13 is clamped to 10 and the Lobby red dot is set. A save
    /// happens only if at least one entry changed.
    /// </summary>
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
        // val stays 0 when nothing matched, so a call that changes no progress causes no save.
        if (val > 0)
        {
            SaveData.save();
        }
    }
    /// <summary>
    /// chengjiuBean and chengjiuData are matched by the same index i, so both lists must stay in
    /// the same order. Type 0 affects only the entry at index zhangID, type 1 only the entry at
    /// index zhangID + 4, and every other type advances all matching entries; progress is capped at
    /// xuqiu in each branch.
    /// </summary>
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
                    // The i - 4 test ties zhangID to a shifted index, for example zhangID 2
                    // matches only the entry at index 6.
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
    /// <summary>
    /// kaiguan_3 selects the gift-pack window (1) or the shop at page 0 (any other value);
    /// openDiamond makes the same choice with openLibao2 and shop page 1.
    /// </summary>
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

    /// <summary>
    /// The tip starts at local y 100, slides its anchored Y to 300 over 1.5 seconds with InExpo
    /// easing, and is destroyed after 2 seconds, so the tween finishes first. Its text goes into
    /// the Text on the first child, and the parent comes from getParent, which may be null.
    /// </summary>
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
    /// <summary>
    /// Identical to openTips except the caller supplies the parent transform.
    /// </summary>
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
    /// <summary>
    /// The tip stays until closeTexingTips is called; it does not move or expire on its own.
    /// </summary>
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

    /// <summary>
    /// Plays sound 0 before applying the toggle, then resumes Music.musicID when on or pauses music
    /// when off, and saves the setting.
    /// </summary>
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
    /// <summary>
    /// Only stores the flag and saves; no sound is stopped or started here besides the click sound
    /// 0.
    /// </summary>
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
    /// <summary>
    /// Returns opaque white when kaiguan_1 is 1 and a half-grey, half-transparent color for any
    /// other value.
    /// </summary>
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
    /// <summary>
    /// Checks the screens in a fixed order, StartHUD, Lobby, Map and then GameHUD, and uses the
    /// parent of the first one that exists; it returns null when none of them has an instance.
    /// </summary>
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
    /// <summary>
    /// Keeps a comma-separated list of ids without repeats: from "3,7", adding 7 leaves it
    /// unchanged and adding 9 gives "3,7,9". Every stored piece must parse as an int, since each
    /// one is run through int.Parse on later calls.
    /// </summary>
    public void addOldMailID(int id)
    {
        if (oldMailIDs.Equals(string.Empty))
        {
            // With an empty list the id is written alone, so no leading comma ever appears.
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
    /// <summary>
    /// Marks the entry at id in pifuBean as owned, plays the unlock effect and refreshes the hero
    /// view only when the Lobby is present, then saves.
    /// </summary>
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
