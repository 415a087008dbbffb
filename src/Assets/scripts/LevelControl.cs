/*
 * Runs one level as a scene singleton. Awake turns the static levelData into a goal mode and
 * counters. Start launches loadHUD, which waits a frame, then loads the HUD, spawns the camera,
 * world canvas, player, optional pet and background, and only then sets isRun. While isRun is
 * true, Update prunes inactive entries from the shared static enemyList and moves the pet, and
 * LateUpdate counts down timed modes, steers the camera by cameraMoveType and parallaxes the
 * background. Pickups, kills and triggers elsewhere report progress through the set methods, which
 * refresh the HUD goal number and open the win screen when the goal is met.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level goal types. levelData.type and mapMode hold these as plain ints, so the declaration order
/// fixes the numbers in the trailing comments.
/// </summary>
public enum MapMode
{
    QuDiShaShou, //0 
    FindKey,     //1 
    QuDiShaShou2,//2 
    Find3Key,    //3
    NormalEnd,   //4
    NormalEnd2,  //5
}
/// <summary>
/// Camera behaviours chosen through setStopCamera. move follows the player or the boss view,
/// MoveTarget eases toward targetViewPoint, and both Stop values keep the current camera x while
/// still following the player's height.
/// </summary>
public enum StopType
{
    move,
    StopLeft,
    MoveTarget,
    StopRight
}
/// <summary>
/// Open is the value Start writes into the static gameState at the beginning of each level.
/// </summary>
public class LevelState
{
    public const int Open = 0;
}
public class LevelControl : MonoBehaviour
{
    public class GameState
    {
        public const int gameIng = LevelState.Open;
    }
    /// <summary>
    /// Set in Awake and used by other scripts to reach the running level; when several instances
    /// exist, the last one to wake wins.
    /// </summary>
    public static LevelControl Instance;
    /// <summary>
    /// Must be assigned before this component's Awake, because initData reads type and mubiao from
    /// it.
    /// </summary>
    public static LevelData levelData;
    /// <summary>
    /// Set by a pit trigger. While true, LateUpdate skips the countdown, camera tracking and
    /// background movement; initData clears it.
    /// </summary>
    public static bool isInHoleDead = false;
    [HideInInspector]
    public Transform gameCamera;
    private Camera gCamera;
    [HideInInspector]
    public Transform gameWorldCanvasTrans;
    [HideInInspector]
    public Transform player;
    [HideInInspector]
    public player playerObj;
    [HideInInspector]
    public GameObject LiaoJi;
    [HideInInspector]
    public LiaoJiBulletMaker LiaoJiObj;

    /// <summary>
    /// Static, so it outlives the scene and is cleared in Awake. Each entry's parent carries the
    /// EnemyBase, as setInScreenEnemyHit and getNearEnemy(Transform) rely on.
    /// </summary>
    public static List<Transform> enemyList = new List<Transform>();
    //-------------------地图参数
    [HideInInspector]
    public int mapMode;
    /// <summary>
    /// Incremented by setMapProgress and compared with mapCollect in isGoNextMap.
    /// </summary>
    [HideInInspector]
    public int mapProgress = 0;
    /// <summary>
    /// Shared counter for setMapCollect and setMapKillTarget, measured against levelData.mubiao.
    /// </summary>
    [HideInInspector]
    public int mapCollect = 0;
    //quDiShaShou 剩余需要击杀的数量.
    [HideInInspector]
    public int killEnmeyNumMax = 10;
    //倒计时模式的倒计时时间.
    public float mapTime = 0;        //倒计时
    /// <summary>
    /// The player is placed here when it is spawned in loadHUD.
    /// </summary>
    public Transform startPoint;
    [HideInInspector]
    public Transform middileMap;
    /// <summary>
    /// Its x decides the divisor tempMapMiddle used for horizontal parallax.
    /// </summary>
    public Transform mapEndPoint;
    /// <summary>
    /// mapOffx is recomputed each frame; mapOffy is eased, so it keeps its value between frames.
    /// </summary>
    float mapOffx;
    float mapOffy;
    float mapMiddleWidth;
    //---------------------游戏game状态
    public bool isRun = false;
    public static bool isPause = false;
    /// <summary>
    /// While this is 1, LateUpdate eases the camera close to the player at z -3 and skips normal
    /// tracking, even when isRun is false.
    /// </summary>
    public static int gameState; //0:不能走.1:赢,操作mario跳,2:输
    //---------------------
    [HideInInspector]
    public int bossState = -1;
    [HideInInspector]
    public Transform targetViewPoint;
    /// <summary>
    /// When true, the camera aims at bossViewPoint and mapOffy stops easing.
    /// </summary>
    [HideInInspector]
    public bool isBossZone = false;
    [HideInInspector]
    public EnemyBase bossTeach;
    public Transform bossViewPoint;
    /// <summary>
    /// Divisor for mapOffx. It is 0 until loadHUD sets it, but LateUpdate does not use it before
    /// isRun becomes true.
    /// </summary>
    private float tempMapMiddle = 0;
    /// <summary>
    /// Defaults to StopType.move, the first enum value.
    /// </summary>
    private StopType cameraMoveType;
    public List<Transform> targetList = new List<Transform>();

    /// <summary>
    /// Clearing the static list removes transforms left by a previous level before this level's
    /// enemies register. initData runs here so mapMode is ready before the Start of scene objects
    /// such as MapBaoxiangControl, which read it.
    /// </summary>
    public void Awake()
    {
        Instance = this;
        enemyList.Clear();
        this.initData();
    }
    void Start()
    {
        // gameState and isPause are static and keep their values across levels, so they are reset
        // for each new level.
        gameState = LevelState.Open;
        isPause = false;
        StartCoroutine(this.loadHUD());
    }

    private void initData()
    {
        isInHoleDead = false;
        this.bossState = -1;
        // mubiao means different things per mode: a kill target for QuDiShaShou, a collection
        // target for setMapCollect and setMapKillTarget, and seconds of time for QuDiShaShou2 and
        // NormalEnd.
        mapMode = LevelControl.levelData.type;
        killEnmeyNumMax = LevelControl.levelData.mubiao;
        mapProgress = 0;
        mapCollect = 0;
        switch (mapMode)
        {
            case (int)MapMode.QuDiShaShou:
                break;
            case (int)MapMode.FindKey:
                break;
            case (int)MapMode.QuDiShaShou2:
                // For example, mubiao 60 gives 60 seconds, which LateUpdate counts down.
                mapTime = LevelControl.levelData.mubiao;
                break;
            case (int)MapMode.Find3Key:
                break;
            case (int)MapMode.NormalEnd:
                this.mapTime = LevelControl.levelData.mubiao;
                break;
            case (int)MapMode.NormalEnd2:
                break;
            default:
                break;
        }
        // While the guide is not finished, any level becomes NormalEnd with 100000 seconds, so in
        // practice it ends through LevelEnd or a loss. killEnmeyNumMax keeps the mubiao value
        // assigned above.
        if (GameData.guideProgress < 6)
        {
            this.mapMode = (int)MapMode.NormalEnd;
            this.mapTime = 100000;
        }
    }
    public void setMapProgress()
    {
        // Read only by isGoNextMap.
        this.mapProgress += 1;
    }
    //mode=0 击杀敌人数量
    public void setKillEnemyNum()
    {
        // Kills only count in QuDiShaShou mode; all other modes ignore this call.
        if (this.mapMode != (int)MapMode.QuDiShaShou)
        {
            return;
        }
        // Counts down from mubiao. With mubiao 10, the tenth call reaches 0, clamps there and
        // opens the win screen.
        killEnmeyNumMax -= 1;
        GameHUD.Instance.setLevelMubiao(killEnmeyNumMax);
        if (killEnmeyNumMax <= 0)
        {
            killEnmeyNumMax = 0;
            GameHUD.Instance.openWin((int)LevelWinType.HeroDead);
        }
    }
    //mode=1 mode=3 收集钥匙数量
    public void setMapCollect()
    {
        // No mode check is done here, so each call counts. The HUD shows what is left: with mubiao
        // 3, the third pickup shows 0 and wins.
        mapCollect = mapCollect + 1;
        GameHUD.Instance.setLevelMubiao(levelData.mubiao - mapCollect);
        if (mapCollect >= levelData.mubiao)//收集完了
        {
            GameHUD.Instance.openWin((int)LevelWinType.HeroDead);
        }
    }
    // mode=2 击杀怪物的数量
    public void setMapKillTarget()
    {
        // Same counting as setMapCollect and uses the same mapCollect field, so both calls add to
        // one total.
        this.mapCollect += 1;
        GameHUD.Instance.setLevelMubiao(LevelControl.levelData.mubiao - this.mapCollect);
        if (this.mapCollect >= LevelControl.levelData.mubiao)
        {
            GameHUD.Instance.openWin((int)LevelWinType.HeroDead);
        }
    }
    /// <summary>
    /// Only the key modes block progress. There, moving on needs more keys than progress steps
    /// already taken: collect 1 with progress 1 gives false, and a second key gives true. Every
    /// other mode returns true.
    /// </summary>
    public bool isGoNextMap()
    {
        bool canGo = true;
        if (this.mapMode == (int)MapMode.FindKey || this.mapMode == (int)MapMode.Find3Key)
        {
            if (this.mapCollect <= this.mapProgress)
            {
                canGo = false;
            }
        }
        return canGo;
    }
    void Update()
    {
        // isRun becomes true only at the end of loadHUD, so the enemy and pet updates never run
        // before the player exists.
        if (this.isRun)
        {
            this.updataEnemyList();
            this.updata_LiaoJi();
        }
    }
    /// <summary>
    /// A per-frame lerp factor that does not scale with frame time. The camera covers 2% of the
    /// remaining gap each frame, or 10% with the ×5 uses, so easing speed depends on frame rate.
    /// </summary>
    public const float dTime = 0.02f;
    /// <summary>
    /// Reused for every camera target and snapped to by setCameraPos.
    /// </summary>
    private Vector3 cameraTargetPos = Vector3.zero;
    public void LateUpdate()
    {
        if (LevelControl.gameState == 1)
        {
            cameraTargetPos.Set(this.player.position.x, this.player.position.y + 1.5f, -3);
            gameCamera.position = Vector3.Lerp(gameCamera.position, cameraTargetPos, LevelControl.dTime);
        }
        // During a pit fall the countdown, camera and background all freeze.
        if (this.isRun && !LevelControl.isInHoleDead)//触发了hole
        {
            //- 时间
            if (this.mapMode == (int)MapMode.QuDiShaShou2)
            {
                // The countdown stops while the level is paused.
                if (!LevelControl.isPause)
                {
                    mapTime -= Time.deltaTime;
                    GameHUD.Instance.setLevelMubiao((int)mapTime);
                    // The int cast truncates, so time runs out once less than one second is left
                    // (0.9 becomes 0). Setting -1 and clearing isRun stops all further ticks. This
                    // mode ends in a win, while NormalEnd below ends in a loss.
                    if ((int)mapTime <= 0)
                    {
                        mapTime = -1;
                        GameHUD.Instance.openWin((int)LevelWinType.HeroDead);
                        this.isRun = false;
                    }
                }
            }
            else if (this.mapMode == (int)MapMode.NormalEnd)
            {
                if (!LevelControl.isPause)
                {
                    mapTime -= Time.deltaTime;
                    GameHUD.Instance.setLevelMubiao((int)mapTime);
                    if ((int)mapTime <= 0)
                    {
                        mapTime = -1;
                        GameHUD.Instance.openLose((int)LevelLoseType.Dead);
                        this.isRun = false;
                    }
                }
            }
            if (LevelControl.gameState != 1)//游戏未胜利时相机跟踪
            {
                if (cameraMoveType == StopType.MoveTarget)
                {
                    // Uses targetViewPoint's own z and the unscaled dTime, so this glide is five
                    // times slower than the player-follow glide.
                    cameraTargetPos.Set(this.targetViewPoint.position.x, this.targetViewPoint.position.y, targetViewPoint.position.z);
                    gameCamera.position = Vector3.Lerp(this.gameCamera.position, cameraTargetPos, LevelControl.dTime);
                }
                else if (cameraMoveType == StopType.move)
                {
                    if (this.isBossZone)
                    {
                        cameraTargetPos.Set(this.bossViewPoint.position.x, this.bossViewPoint.position.y + 6, -15.0f);
                        gameCamera.position = Vector3.Lerp(this.gameCamera.position, cameraTargetPos, LevelControl.dTime * 5);
                    }
                    else
                    {
                        // The camera stays 4 units above the player, but never below y 4 when the
                        // player drops under 0.
                        if (this.player.position.y > 0)
                        {
                            cameraTargetPos.Set(this.player.position.x, this.player.position.y + 4, -10.0f);
                        }
                        else
                        {
                            cameraTargetPos.Set(this.player.position.x, 4, -10.0f);
                        }
                        gameCamera.position = Vector3.Lerp(this.gameCamera.position, cameraTargetPos, LevelControl.dTime * 5);
                    }
                }
                else  //向右反向走动
                {
                    // Both Stop types freeze the horizontal position and follow only the player's
                    // height.
                    if (cameraMoveType == StopType.StopLeft)
                    {
                        cameraTargetPos.Set(this.gameCamera.position.x, this.player.position.y + 4, -10.0f);
                    }
                    else if (cameraMoveType == StopType.StopRight)
                    {
                        cameraTargetPos.Set(this.gameCamera.position.x, this.player.position.y + 4, -10.0f);
                    }
                    gameCamera.position = Vector3.Lerp(this.gameCamera.position, cameraTargetPos, LevelControl.dTime * 5);
                }
            }
            // The background moves at mapMiddleWidth / tempMapMiddle of camera speed. For example,
            // width 50, divisor 200 and camera x 100 give offset 25; the background reaches its
            // width exactly when the camera reaches tempMapMiddle.
            mapOffx = gameCamera.position.x / tempMapMiddle * mapMiddleWidth;
            // Vertical parallax stops in target and boss views. Otherwise it eases toward 0.8 ×
            // the player's height, or back to 0 below ground, with a frame-rate-scaled factor.
            if (cameraMoveType != StopType.MoveTarget && !this.isBossZone)
            {
                if (player.position.y > 0)
                {
                    this.mapOffy = Mathf.Lerp(this.mapOffy, player.position.y * 0.8f, 5 * Time.deltaTime);
                }
                else
                {
                    this.mapOffy = Mathf.Lerp(this.mapOffy, 0, 5 * Time.deltaTime);
                }
            }
            this.middileMap.position = new Vector3(mapOffx, mapOffy, 0);
        }
    }
    public void setCameraPos()
    {
        // Jumps instantly with no lerp. It is used right after spawning so the camera does not
        // sweep in from the origin.
        gameCamera.position = cameraTargetPos;
    }
    //等一帧
    IEnumerator loadHUD()
    {
        // Waiting one frame lets all Awake and Start calls finish first. Everything LateUpdate
        // touches is created before isRun is set at the end.
        yield return new WaitForEndOfFrame();
        // The HUD scene is loaded additively on top of the level.
        LoadLevel.loadLevelAdd(LoadLevel.SceneName.Game_HUD.ToString());
        //生成camera
        gameCamera = Instantiate(FrameworkInit.Instance.gameCamera).GetComponent<Transform>();
        // The actual Camera is the rig's first child. Screen checks use it, and shakes offset it
        // locally, which CameraShakeFinish then resets.
        gCamera = gameCamera.GetChild(0).GetComponent<Camera>();
        //加载血条canvas
        gameWorldCanvasTrans = Instantiate(FrameworkInit.Instance.gameWorldCanvas).GetComponent<Transform>();
        gameWorldCanvasTrans.position = Vector3.zero;
        //生成玩家
        int pID = GameRunSetting.getPlayerID();
        Debug.Log("pID=========" + pID);
        // Enables the camera child whose index is GameData.zhangID; middileMap below uses the same
        // index.
        gCamera.transform.GetChild(GameData.zhangID).gameObject.SetActive(true);
        // GameRunSetting.getPlayerID picks which player prefab to spawn.
        this.player = Instantiate(FrameworkInit.Instance.player[pID]).GetComponent<Transform>();
        this.player.position = this.startPoint.position;
        this.playerObj = this.player.GetComponent<player>();
        cameraTargetPos.Set(this.player.position.x, this.player.position.y + 4, -10.0f);
        Instance.setCameraPos();
        //设置宠物位置
        int petID = GameRunSetting.getPetID();
        // -1 means no pet, so LiaoJi stays null and both updata_LiaoJi and setLJVisible do
        // nothing.
        if (petID != -1)
        {
            this.LiaoJi = Instantiate(FrameworkInit.Instance.liaoJi[petID]).gameObject;
            // The pet starts at the player's pet anchor with the same index.
            LiaoJi.transform.position = this.playerObj.petPoint[petID].transform.position;
            LiaoJiObj = this.LiaoJi.GetComponent<LiaoJiBulletMaker>();
        }
        //生成地图边界
        middileMap = Instantiate(MyCommon.Instance.middileMap[GameData.zhangID]).transform;
        //---------------------游戏从此 run 每帧 update 等
        middileMap.position = Vector3.zero;
        middileMap.localScale = Vector3.one;
        // This is the world x of the background's endPoint.
        this.mapMiddleWidth = this.middileMap.GetComponent<LevelMiddle>().getMapMiddleWidth();
        // For example, width 50 with an end point at x 40 gives 100; an end point at x 300 gives
        // 300.
        if (this.mapEndPoint.position.x > this.mapMiddleWidth)
        {
            this.tempMapMiddle = this.mapEndPoint.position.x;
        }
        else
        {
            this.tempMapMiddle = this.mapMiddleWidth * 2;
        }
        this.isRun = true;
    }
    public void setStopCamera(StopType type)
    {
        // LateUpdate reads the new value on the next frame; nothing is reset here.
        cameraMoveType = type;
    }
    //------------换弹射击 自动瞄准最近的敌人
    public GameObject getNearEnemy()
    {
        // Only enemies ahead of the player's facing side count, measured by x distance alone. Any
        // moveState other than DIR_LEFT is treated as facing right. Enemies at exactly the
        // player's x are skipped, and the result is null if none qualify.
        float distance = 999;
        float distance2 = 999;
        GameObject returnObj = null;
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (playerObj.moveState == BulletCode.DIR_LEFT)//向左走
            {
                if (enemyList[i].position.x < playerObj.playerAxisObj.position.x)
                {
                    // The candidate returned is what playerObj.getEnemy gives for the list entry,
                    // and it must be non-null and active.
                    GameObject obj = playerObj.getEnemy(enemyList[i].gameObject);
                    if (obj != null && obj.activeSelf)//存活
                    {
                        float tempDis = Mathf.Abs(enemyList[i].position.x - playerObj.playerAxisObj.position.x);
                        if (tempDis < distance)
                        {
                            distance = tempDis;
                            returnObj = obj;
                        }
                    }
                }
            }
            else
            {
                if (enemyList[i].position.x > playerObj.playerAxisObj.position.x)
                {
                    GameObject obj = playerObj.getEnemy(enemyList[i].gameObject);
                    if (obj != null && obj.activeSelf)//存活
                    {
                        float tempDis2 = Mathf.Abs(enemyList[i].position.x - playerObj.playerAxisObj.position.x);
                        if (tempDis2 < distance2)
                        {
                            distance2 = tempDis2;
                            returnObj = obj;
                        }
                    }
                }
            }
        }
        return returnObj;
    }
    //------------召唤鸡毛掸子扫到的范围内敌人.
    public void setInScreenEnemyHit()
    {
        // Only enemies visible on screen with no margin are hit, and the hit uses their parent's
        // EnemyBase.
        for (int i = 0; i < LevelControl.enemyList.Count; i++)
        {
            if (enemyList[i] != null && enemyList[i].gameObject.activeSelf && this.InThisScreen(enemyList[i].gameObject))
            {
                EnemyBase enemyBase = enemyList[i].parent.GetComponent<EnemyBase>();
                if (enemyBase != null && !enemyBase.IsDeath() && enemyBase.gameObject.activeSelf)
                {
                    // Ids 0 to 3 take 5% of max HP and all others take 20%. For example, maxHp 200
                    // deals 10 or 40.
                    if (enemyBase.id == 0 || enemyBase.id == 1 || enemyBase.id == 2 || enemyBase.id == 3)//僵尸老铁
                    {
                        enemyBase.Hit(enemyBase.maxHp * 5 / 100, null, EnemyHitType.Gun, false);
                    }
                    else
                    {
                        enemyBase.Hit(enemyBase.maxHp * 20 / 100, null, EnemyHitType.Gun, false);
                    }
                }
            }
        }
    }
    public GameObject getNearEnemy(Transform obj)
    {
        // Search radius is 7 units. Vector2.Distance ignores z, and each closer hit shrinks the
        // radius.
        float distance = 7;
        GameObject returnObj = null;
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemyList[i] != null && enemyList[i].gameObject.activeSelf)
            {
                float tempDis = Mathf.Abs(enemyList[i].position.x - obj.position.x);
                tempDis = Vector2.Distance(enemyList[i].position, obj.position);
                if (tempDis < distance)
                {
                    distance = tempDis;
                    returnObj = enemyList[i].gameObject;
                }
            }
        }
        if (returnObj != null)
        {
            // Returns the parent of the nearest list transform, the object that holds the enemy
            // component, or null when none is within range.
            return returnObj.transform.parent.gameObject;
        }
        return null;
    }
    //------------cat狗召唤敌人
    public GameObject getLiaoJiNearEnemy(Transform obj, float DL = 10)
    {
        // Only enemies on the player's facing side of the player body are searched, with the equal
        // x included. Distance is measured in 2D from obj, and DL is the starting radius that
        // shrinks as closer ones are found. Unlike getNearEnemy(Transform), this returns the list
        // transform's own object.
        GameObject returnObj = null;
        if (playerObj.moveState == BulletCode.DIR_LEFT)//向左走
        {
            for (int i = 0; i < enemyList.Count; i++)
            {
                if (enemyList[i] != null && enemyList[i].gameObject.activeSelf)
                {
                    if (enemyList[i].position.x <= playerObj.transform.position.x)
                    {
                        float tempDis = Mathf.Abs(enemyList[i].position.x - obj.position.x);
                        tempDis = Vector2.Distance(enemyList[i].position, obj.position);
                        if (tempDis < DL)
                        {
                            DL = tempDis;
                            returnObj = enemyList[i].gameObject;
                        }
                    }
                }
            }
        }
        else//向右走
        {
            for (int i = 0; i < enemyList.Count; i++)
            {
                if (enemyList[i] != null && enemyList[i].gameObject.activeSelf)
                {
                    if (enemyList[i].position.x >= playerObj.transform.position.x)
                    {
                        float tempDis = Vector2.Distance(enemyList[i].position, obj.position);
                        if (tempDis < DL)
                        {
                            DL = tempDis;
                            returnObj = enemyList[i].gameObject;
                        }
                    }
                }
            }
        }

        return returnObj;
    }

    private void updata_LiaoJi()
    {
        if (this.LiaoJi)
        {
            // gunID 0 and 1 pin the pet to its anchor. Other pets ease 10% of the gap per frame
            // and turn 180° about y to face the player's direction.
            if (this.LiaoJiObj.gunID == 0 || this.LiaoJiObj.gunID == 1)
            {
                // getPetID is read every frame and must match the id used when the pet was spawned
                // in loadHUD.
                this.LiaoJi.transform.position = this.playerObj.petPoint[GameRunSetting.getPetID()].transform.position;
            }
            else
            {
                this.LiaoJi.transform.position = Vector3.Lerp(this.LiaoJi.transform.position, this.playerObj.petPoint[GameRunSetting.getPetID()].transform.position, 0.1f);
                if (playerObj.moveState == BulletCode.DIR_RIGHT)//向右走
                {
                    this.LiaoJi.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (playerObj.moveState == BulletCode.DIR_LEFT)
                {
                    LiaoJi.transform.rotation = Quaternion.Euler(0, 180, 0);
                }
            }
        }
    }
    public void setLJVisible(bool isVisible)
    {
        if (this.LiaoJi)
        {
            this.LiaoJi.SetActive(isVisible);
            // Showing a gunID 0 pet also plays player effect 8.
            if (isVisible && this.LiaoJiObj.gunID == 0)
            {
                playerObj.setOpenEff(8);
            }
        }
    }
    //刷新列表
    private void updataEnemyList()
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            // After a removal, stepping i back makes the element that shifted into slot i get
            // checked too.
            if (!enemyList[i].gameObject.activeSelf)
            {
                enemyList.Remove(enemyList[i]);
                i--;
            }
        }
    }
    public static void RemoveEnemy(GameObject obj)
    {
        bool removed = false;
        do
        {
            // Repeats until Remove returns false, so duplicate entries of the same transform are
            // all dropped.
            removed = enemyList.Remove(obj.transform);
        } while (removed);
    }
    public Camera getCamera()
    {
        return this.gCamera;
    }
    //判断物体是否在屏幕内
    private Vector3 screenPos = Vector3.zero;
    public bool InThisScreen(GameObject obj, float dL = 0)
    {
        // dL is a fractional margin on every side. For example, dL 0.1 on a 1920-pixel width needs
        // x between 192 and 1728.
        this.screenPos = this.gCamera.WorldToScreenPoint(obj.transform.position);
        if (screenPos.x > Screen.width * (1 - dL) || screenPos.x < Screen.width * dL || screenPos.y < Screen.height * dL || screenPos.y > Screen.height * (1 - dL))
        {
            return false;
        }
        return true;
    }
    public bool InThisScreen_down(GameObject obj, float dL = 0)
    {
        this.screenPos = this.gCamera.WorldToScreenPoint(obj.transform.position);
        // Same test without the top edge, so objects above the screen still count as inside.
        if (screenPos.x > Screen.width * (1 - dL) || screenPos.x < Screen.width * dL || screenPos.y < Screen.height * dL)
        {
            return false;
        }
        return true;
    }
    //-----------------------相机抖动
    public void shakeCamera()
    {
        // Killing the running shake and resetting the local position first stops overlapping
        // shakes from leaving the camera offset. The shake lasts 0.3 s with strength 0.3, vibrato
        // 15 and randomness 0.
        DG.Tweening.ShortcutExtensions.DOKill(gCamera);
        this.CameraShakeFinish();
        gCamera.DOShakePosition(0.3f, 0.3f, 15, 0).OnComplete(CameraShakeFinish);
    }
    private void CameraShakeFinish()
    {
        if (this.gCamera)
        {
            this.gCamera.transform.localPosition = Vector3.zero;
        }
    }
    public void addHitNum(int type, int hitNum, Vector3 position)
    {
        // Types 0 and 1 spawn floating numbers. Types 2 and 3 spawn an image at double scale,
        // shake the camera, hold it 0.4 s, fade it over 0.7 s and destroy it at 1.2 s, just after
        // the fade. Any other type does nothing.
        switch (type)
        {
            case 0:
                GameObject hitNum1Obj = Instantiate(FrameworkInit.Instance.hitNum1);
                hitNum1Obj.transform.SetParent(gameWorldCanvasTrans);
                hitNum1Obj.GetComponent<HitNumControl>().setText("" + hitNum, position);
                break;
            case 1:
                GameObject hitNum2Obj = Instantiate(FrameworkInit.Instance.hitNum2);
                hitNum2Obj.transform.SetParent(gameWorldCanvasTrans);
                hitNum2Obj.GetComponent<HitNumControl>().setText("" + hitNum, position);
                break;
            case 2:
                GameObject baojiObj = Instantiate(FrameworkInit.Instance.hitBaoji);
                baojiObj.transform.SetParent(gameWorldCanvasTrans);
                baojiObj.transform.position = position;
                baojiObj.transform.localScale = Vector3.one * 2f;
                this.shakeCamera();
                Image baojiImage = baojiObj.transform.GetComponent<Image>();
                Sequence baojiFade = DOTween.Sequence();
                baojiFade.SetDelay(0.4f);
                baojiFade.Append(baojiImage.DOFade(0, 0.7f));
                baojiFade.Play();
                Destroy(baojiObj, 1.2f);
                break;
            case 3:
                GameObject bishaObj = Instantiate(FrameworkInit.Instance.hitBisha);
                bishaObj.transform.SetParent(gameWorldCanvasTrans);
                bishaObj.transform.position = position;
                bishaObj.transform.localScale = Vector3.one * 2f;
                this.shakeCamera();
                Image bishaImage = bishaObj.transform.GetComponent<Image>();
                Sequence bishaFade = DOTween.Sequence();
                bishaFade.SetDelay(0.4f);
                bishaFade.Append(bishaImage.DOFade(0, 0.7f));
                bishaFade.Play();
                Destroy(bishaObj, 1.2f);
                break;
        }
    }
}
