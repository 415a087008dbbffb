/// <summary>
/// Holds the settings of one game run as static state: the mode and trial chapter, the player,
/// knife, pet and gun loadout, a single run buff, and the money, hit and kill tallies gathered
/// while playing. Callers set values through the set methods and read them back through the
/// getters. Reset restores every field to its default and is meant to run before each level loads.
/// The buff is one shared GameRunBuff object that setGameBuff rewrites in place, so a reference
/// taken from getGameBuff sees later changes. setAddMoney also reads that buff and reports the new
/// total to GameHUD.
/// </summary>
public enum GameMode
{
     GameNormal     = -1,  //普通模式
     /// <summary>
     /// With GameNormal fixed at -1, the following members count on from it, so GameEndless is 0,
     /// GameBoss 1, GameTimeReal 2 and GameTryOnMap 3.
     /// </summary>
     GameEndless         ,          //无尽模式
     GameBoss            ,          //boss模式
     GameTimeReal        ,          //限时挑战 
     GameTryOnMap        ,          //试用模式
}

/**
 * 游戏运行
 * 设置脚本
 * 单开出来方便对游戏模式进行更改
 * 只要按照格式读取对应的信息 即可进行内容更改
 * 策划不需要更改数据
 */
public class GameRunSetting
{
    static GameMode mode = GameMode.GameNormal;//游戏模式
    /// <summary>
    /// -1 marks no chapter chosen; setGameMode writes it together with the mode.
    /// </summary>
    static int tryOnMapID = -1;//试玩章节
    static int playerID = -1;//玩家ID；
    static int playerLv = -1;//玩家等级
    static int knifeID = -1;//刀id
    static int knifeLv = -1;//刀lv
    static int petID = -1;//宠物id
    static int petLv = -1;//宠物lv

    static int money = 0;//游戏货币
    /// <summary>
    /// Created once and never replaced; setGameBuff and Reset only rewrite its type and value.
    /// </summary>
    static GameRunBuff gameBuff = new GameRunBuff();//游戏增强效果
    static bool isShowLJ = true;//是否显示临机技能界面 
    static int[] gunIDs = null;//枪械id
    static int playerHit = 0;//玩家受击次数
    static int killEnemy = 0;//总杀敌数量
    public static int[][] gunReadyData = new int[][] {new int[] { 1, 0 },
                                                      new int[] { 1, 1 },
                                                      new int[] { 1, 2 },
                                                      new int[] { 1, 3 },
                                                      new int[] { 1, 4 },
                                                      new int[] { 1, 5 },
                                                      new int[] { 1, 6 },
                                                      new int[] { 1, 0 },
                                                      new int[] { 1, 0 },
                                                      new int[] { 1, 0 },
                                                      new int[] { 1, 0 },
                                                      new int[] { 1, 0 },
                                                      new int[] { 1, 0 },
                                                      new int[] { 1, 0 },
                                                      new int[] { 1, 0 },
                                                      new int[] { 1, 0 },
                                                      new int[] { 1, 0 },
};//美术显示用


    /**
     * 仅做测试使用
     */
    public static void testSettingGame()
    {
        // Reset runs first so nothing left from an earlier run survives the test setup.
        Reset();
        setGameMode(GameMode.GameNormal);
        setPlayer(0, 0, 0, 0, new int[] { 0, 5 });
    }

    /**
     * 重置参数
     * 每关加载前需要清理
     */
    public static void Reset()
    {
        mode = GameMode.GameNormal;
        tryOnMapID = -1;
        isShowLJ = true;
        playerID = -1;
        playerLv = -1;
        knifeID = -1;
        knifeLv = -1;
        petID = -1;
        petLv = -1;
        money = 0;
        gunIDs = null;
        // A type of -1 matches none of the buff types checked in the shown code (0, 1 and 3), so
        // no buff is active after Reset.
        setGameBuff(-1, 0);
        playerHit = 0;
        killEnemy = 0;
    }

    /**
     * 游戏模式
     * 不同游戏模式加载不同的游戏结果
     */
    public static void setGameMode(GameMode mode, int mapID = -1)
    {
        // The class name is needed because the parameter named mode hides the static field.
        GameRunSetting.mode = mode;
        // mapID defaults to -1, so setting a mode without a chapter also clears any earlier trial
        // chapter.
        tryOnMapID = mapID;
    }

    /**
     * 是否显示临机技能界面
     */
    public static void setIsShowLJ(bool isShow)
    {
        isShowLJ = isShow;
    }

    /**
     * 设置玩家
     * @param id 玩家ID
     * @param lv 玩家lv
     * @param kId 刀ID
     * @param kLv 刀lv
     * @param gunData 武器ID数组
     */
    public static void setPlayer(int id, int lv, int kId, int kLv, int[] gunData)
    {
        playerID = id;
        playerLv = lv;
        knifeID = kId;
        knifeLv = kLv;
        // The array reference is kept as given, so later edits to the caller's array show through
        // getGunIDs.
        gunIDs = gunData;
    }

    /**
     * 设置宠物
     * @param id 宠物ID
     * @param lv 宠物LV
     */
    public static void setPet(int id, int lv)
    {
        petID = id;
        petLv = lv;
    }

    /**
     * 游戏增强设置
     */
    public static void setGameBuff(int type, int value)
    {
        gameBuff.type = type;
        gameBuff.value = value;
    }

    /**
     * 获取游戏增强设置
     */
    public static GameRunBuff getGameBuff()
    {
        return gameBuff;
    }

    /**
     * 游戏模式
     */
    public static GameMode getGameMode()
    {
        return mode;
    }

    /**
     * 获取 游戏试玩章节
     */

    public static int getTryOnMapID()
    {
        return tryOnMapID;
    }

    /**
     * 获取玩家ID
     */
    public static int getPlayerID()
    {
        return playerID;
    }

    /**
     * 获取玩家 等级
     */
    public static int getPlayerLv()
    {
        return playerLv;
    }

    /**
     * 获取刀id
     */
    public static int getKnifeID()
    {
        return knifeID;
    }

    /**
     * 获取刀lv
     */
    public static int getKnifeLv()
    {
        return knifeLv;
    }

    /**
     * 获取宠物id
     */
    public static int getPetID()
    {
        return petID;
    }

    /**
     * 获取宠物lv
     */
    public static int getPetLv()
    {
        return petLv;
    }

    /**
     * 获取枪械ID
     */
    public static int[] getGunIDs()
    {
        return gunIDs;
    }

    /**
     * 设置游戏货币
     * 添加或者减少
     */
    public static void setAddMoney(int add)
    {

        // Buff type 3 scales every change by value percent with integer division: add 50 with
        // value 20 gives 50 + 1000/100 = 60, and add -50 gives -60, so losses scale as well and
        // the product truncates toward zero.
        if (gameBuff.type == 3)
        {
            add += add * gameBuff.value / 100;
        }
        money += add;
        // The running total is clamped to the range 0 through 999999999.
        if (money < 0)
        {
            money = 0;
        }
        if (money > 999999999)
        {
            money = 999999999;
        }
        // The HUD receives the new total, not the amount just added.
        GameHUD.Instance.addGold(money);
    }

    /**
     * 获取游戏货币
     */
    public static int getMoney()
    {
        return money;
    }

    /**
     * 设置受击次数
     */
    public static void setAddPlayerHit()
    {
        // The hit and kill counters only grow here and go back to 0 in Reset.
        playerHit++;
    }

    /**
     * 获取受击次数
     */
    public static int getPlayerHit()
    {
        return playerHit;
    }

    /**
     * 设置杀敌次数
     */
    public static void setAddKillEnemy()
    {
        killEnemy++;
    }

    /**
     * 获取杀敌次数
     */
    public static int getKillEnemy()
    {
        return killEnemy;
    }

    /**
     * 获取设置的临机技能显示
     */
    public static bool getIsShowLJ()
    {
        return isShowLJ;
    }
}

/**
 * 游戏增强效果
 */
public class GameRunBuff
{
    public int value;//增强数值
    /// <summary>
    /// The default -1 matches no buff type; the shown code uses 0 to raise crit chance in
    /// BulletMaker, 1 to add attack and 3 to scale money.
    /// </summary>
    public int type = -1;//增强类型
}
