/*
 * Controls one gun held by the player. Start reads the gun's row from BulletData and the player's
 * level for it from GameBean, and setFire turns shooting on or off. While firing, Update counts
 * time_fire down and, when it runs out, calls fire, which shoots one bullet, a timed burst spread
 * over several frames, or a fan of bullets at once. Each bullet gets its own rolled buffs and a
 * crit roll in addBullet before BulletManager creates it. Flame and laser guns spawn no bullets
 * here; setFire only switches their effects. BulletData.load must have filled its lists before
 * Start, since they are indexed by gunID.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

/**
 * 枪械类
 */
public class BulletMaker : MonoBehaviour {
    private float timeMax_fire = 0.1f;//射击时间
    private float timeMax_Onecfire = 0.1f;//一次派发射击的时间
    private float time_fire;//攻击时间计时器
    private float time_Onecfire;//颗粒射击计时器
    /// <summary>
    /// Seconds between the shots of one burst: the burst time divided by the bullet count.
    /// </summary>
    private float time_OneNumfire;//颗粒射击间隔计时器
    private bool isOnecFirePlaying;//是否颗粒射击中
    private int fireNumCurrent;//颗粒射击剩余颗数
    private int fireNum = 1;//射击颗数
    private float angle_range = 10;//射击夹角
    private float angle_fire = 0;//射击角度
    private int bulletID = 0;//子弹ID
    public int gunID = 0;//枪械ID
    private int gunLv = 0;//枪械Lv
    private int Atk = 0;//子弹攻击力
    private float speed = 0;//子弹速度
    private float timeMax_Reload = 2;//换弹时间

    private bool isFire = false;//射击中

    private int dir = 1;//方向

    public GameObject firePoint;//射击点
    public GunBuff[] gunBuff;//枪械BUFF
    public BulletType gunType = BulletType.normal;//子弹类型
    public ParticleSystem gunFire;//枪口火焰
    private GunMakerBaseData gunMakerData;//枪械数据
    /// <summary>
    /// setFire sets it to 1, so the first frame after pressing fire is skipped.
    /// </summary>
    private int firstFire = 0;//开火前等待的帧数
    public ParticleSystem fireGun;//火焰喷枪喷烟
    public GameObject LaserGun;//激光枪
    public bullet_Fire bullet_f;//火焰枪

    /// <summary>
    /// Stays 0 for ordinary guns; if both fireGun and LaserGun are set, Start leaves it at 2.
    /// </summary>
    private int typeBullet;//1—火焰，2—激光
    public List<GameObject> newGunFire;//枪口多种效果
    /// <summary>
    /// Holds one countdown per entry of newGunFire, matched by index.
    /// </summary>
    private List<float> time_newGunFire = new List<float>();//枪口效果闪烁时间
    private int playGunFireIndex;//枪口效果闪烁随机选择
    private Vector3 tempShake = Vector3.zero;//震动的临时缓存量

    /**存储发射出来的子弹buff*/
    private List<BulletBuff> fireBulletBuff = new List<BulletBuff>();

    public Transform bulletPos;//换弹点

    // Use this for initialization
    void Start() {
        initGunData();
        if (gunFire)
        {
            gunFire.gameObject.SetActive(false);
        }
        if (fireGun)
        {
            fireGun.Stop();
            typeBullet = 1;
        }
        if (LaserGun)
        {
            LaserGun.SetActive(false);
            typeBullet = 2;
        }
        if (newGunFire != null && newGunFire.Count > 0)
        {
            for (int i = 0; i < newGunFire.Count; i++)
            {
                newGunFire[i].gameObject.SetActive(false);
                time_newGunFire.Add(0);
            }
        }

        // Before guide progress 107 and in the two named levels, attack is fixed at 99999,
        // overriding the value from the tables.
        if (GameData.guideProgress < 107 || SceneManager.GetActiveScene().name == "Level003" || SceneManager.GetActiveScene().name == "Level005")
        {
            ChangeAttack(99999);
        }
    }

    /**进行武器状态的初始化设置*/
    private void initGunData()
    {
        gunMakerData = BulletData.gunMaker[gunID];
        // The array is new, but its elements are the same GunBuff objects held by the shared gun
        // data.
        gunBuff = new GunBuff[gunMakerData.gunBuff.Count];
        for (int i = 0; i < gunBuff.Length; i++)
        {
            gunBuff[i] = gunMakerData.gunBuff[i];
        }
        timeMax_fire = gunMakerData.time_fire;//设置连射时间
        fireNum = gunMakerData.onceFireNum;//设置单次射击个数
        angle_range = gunMakerData.range_onceFirefire;//设置射击角度差
        bulletID = gunMakerData.iconID;//设置子弹图标
        timeMax_Onecfire = gunMakerData.time_onceFireOver;//设置射击时间
        // For example, a burst time of 0.6 with 3 bullets gives 0.2 seconds between shots.
        time_OneNumfire = timeMax_Onecfire / fireNum;
        fireNumCurrent = fireNum;

        gunLv = GameBean.qiangxieBean[gunID].lv;
        //设置枪械攻击力
        Atk = (int) BulletData.gunATK[gunID][gunLv];
        if (GameRunSetting.getGameBuff().type == 1)
        {//局内提升攻击力buff
            // Buff type 1 adds value percent of the base atk column with integer division: base
            // 100 and value 20 add 20.
            Atk += gunMakerData.atk * GameRunSetting.getGameBuff().value / 100;
        }
        speed = gunMakerData.speed;
        //设置更换弹夹时间
        timeMax_Reload = gunMakerData.reloadTime;
    }

    /**是否到弹夹更换时间*/
    private void setBulletNum() {
        if (LevelControl.Instance.playerObj.getIsReload()) {//玩家换弹中
            return;
        }
        if (isOnecFirePlaying) {//连射中
            return;
        }
    }

    /**设置射击*/
    public void setFire(bool fire) {
        // Releasing fire during a burst is ignored so the burst completes; fire ends it through
        // setFire(false) unless saveFire is set.
        if (isOnecFirePlaying && !fire)//单颗连续射击中 点击射击无效
        {
            return;
        }
        isFire = fire;//更改射击状态
        if (fire) {
            firstFire = 1;
        }

        //枪口开火粒子特效
        if (gunFire) {
            gunFire.gameObject.SetActive(fire);
            if (time_fire > 0)//如果开火时间大于0 则每点击一次就清除枪口火焰
            {
                gunFire.Stop();
            }
        }

        //火焰枪和激光枪

        if (typeBullet == 1)
        {
            if (fire)
            {
                fireGun.Play();
                bullet_f.gameObject.SetActive(fire);
            }
            else
            {
                fireGun.Stop();
                bullet_f.gameObject.SetActive(fire);
            }
            fireGun.transform.position = firePoint.transform.position;
        }
        else if (typeBullet == 2)
        {
            LaserGun.SetActive(fire);
        }


    }

    /**换弹*/
    public void gunReload() {
        LevelControl.Instance.playerObj.setReloadNow(gunID, timeMax_Reload);
    }

    /**
     * 播放枪林弹雨效果
     */
    private void playNewGunFire() {
        if (newGunFire != null && newGunFire.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, newGunFire.Count);
            playGunFireIndex = index;
            newGunFire[index].transform.position = firePoint.transform.position;
            newGunFire[index].SetActive(true);
            // The chosen flash stays visible for 0.05 seconds; updata_NewGunFire hides it once
            // that time runs out.
            time_newGunFire[index] = 0.05f;
        }
    }

    /**
     * 更新枪口闪烁变量
     */
    private void updata_NewGunFire() {
        if (newGunFire != null && newGunFire.Count > 0)
        {
            for (int i = 0; i < newGunFire.Count; i++)
            {
                if (newGunFire[i].activeSelf)
                {
                    // Counts down with FrameworkInit.dTime rather than Time.deltaTime.
                    time_newGunFire[i] -= FrameworkInit.dTime;
                    if (time_newGunFire[i] <= 0)
                    {
                        newGunFire[i].SetActive(false);
                    }
                }
            }
        }
    }
    /**播放子弹射击  换弹特效***/
    private void setPlayBulletPos()
    {
        if (bulletPos != null)
        {
            EffManager.Instance().addEff_dir(EffManager.EFF_bullet_Pos, bulletPos.position, dir, 2);
        }
    }

    /**设置射击角度*/
    public void setAngleFire(float angle) {
        angle_fire = angle;
    }

    /**设置射击方向*/
    public void setDir(int dir) {
        this.dir = dir;
    }

    /**增加子弹个数*/
    public void addGunBullet() {
        GameBean.qiangxieBean[gunID].danjiaNum++;
    }

    // Update is called once per frame
    void Update() {
        // Pausing returns before the flash update, so muzzle flashes stay up until play resumes.
        if (LevelControl.isPause) {
            return;
        }
        //更新闪烁
        updata_NewGunFire();

        //玩家换弹中
        if (LevelControl.Instance != null && LevelControl.Instance.playerObj != null && LevelControl.Instance.playerObj.getIsReload())
        {
            return;
        }

        //减少开火时间
        time_fire -= Time.deltaTime;

        //非开火状态
        if (!isFire) {
            return;
        }

        if (firstFire > 0) {
            firstFire--;
            return;
        }

        //如果开火时间小于等于0 进行射击
        if (time_fire <= 0) {
            // Flame and laser guns only reset the timer and spawn no bullets here.
            if (typeBullet == 1)
            { isOnecFirePlaying = false; }
            else if (typeBullet == 2)
            { isOnecFirePlaying = false; }
            else
            {
                fire();

                //播放枪口火焰
                if (gunFire && !gunFire.isPlaying) {
                    gunFire.Play();
                }
            }

            //开大于颗粒射击 不进行射击时间初始化
            if (!isOnecFirePlaying) {
                time_fire = timeMax_fire;
            }
            //设置换弹
            setBulletNum();
        }
    }

    /**开火子弹*/
    private void fire() {
        LevelControl.Instance.playerObj.setTexture(true);
        //枪林弹雨枪口焰
        playNewGunFire();
        //射击的子弹个数
        int bulletsLeft = fireNum;

        //枪口偏移

        float shakey = 0;

        // Guns above id 4 get a random vertical offset of up to 0.05 (0.1 for gun 8) and nudge
        // angle_fire by up to 1 degree; the nudge is stored, so it builds up across shots until
        // setAngleFire sets the angle again.
        if (gunID > 4)
        {
            if (gunID == 8)
            {
                shakey = UnityEngine.Random.Range(-0.1f, 0.1f);
            }
            else
            {
                shakey = UnityEngine.Random.Range(-0.05f, 0.05f);
            }
            angle_fire += UnityEngine.Random.Range(-1f, 1f);
        }

        if (gunID == 2 || gunID == 3 || gunID == 4 || gunID == 5 || gunID == 13)
        {
            LevelControl.Instance.playerObj.setShotGunPlay();
        }

            //开枪数量为1 不进行角度设置和颗粒射击
            if (bulletsLeft == 1) {
            tempShake.Set(firePoint.transform.position.x, firePoint.transform.position.y + shakey, firePoint.transform.position.z);

            addBullet(tempShake, angle_fire);
            Music.Instance().playGunIDSound(gunID);
            setPlayBulletPos();
            return;
        }
        //颗粒射击间隔开枪
        if (timeMax_Onecfire > 0.1f) {
            isOnecFirePlaying = true;
            if (fireNumCurrent > 0) {
                time_Onecfire += FrameworkInit.dTime;//累加计时
                if (time_Onecfire >= time_OneNumfire) {
                    time_Onecfire = 0;
                    fireNumCurrent--;
                    //添加临时震动变量
                    tempShake.Set(firePoint.transform.position.x, firePoint.transform.position.y + shakey, firePoint.transform.position.z);
                    addBullet(tempShake, angle_fire);//发射子弹
                    if (fireNumCurrent <= 0)//达到射击个数 终止射击
                    {
                        isOnecFirePlaying = false;
                        fireNumCurrent = fireNum;
                        if (!LevelControl.Instance.playerObj.saveFire) {
                            setFire(false);
                        }
                    }
                    Music.Instance().playGunIDSound(gunID);
                    setPlayBulletPos();
                }

            }
        }//多角散射
        else {
            // Fan mode spreads fireNum bullets evenly across angle_range, centred on angle_fire:
            // with angle 0, range 20 and 3 bullets, the start is 10 and the gap 10, so the bullets
            // go at 10, 0 and -10. A fireNum of 1 returned earlier, so the gap's divisor is never
            // zero here.
            float angle = angle_fire + angle_range / 2;
            float angleGap = angle_range / (fireNum - 1);//因为夹角行成的是扇形 因此需要小于子弹数量 2颗子弹不改变角度
            for (; bulletsLeft > 0; bulletsLeft--) {
                tempShake.Set(firePoint.transform.position.x, firePoint.transform.position.y, firePoint.transform.position.z);
                //开枪  angle - angleGap * (fireNum - bulletsLeft)) 为正向射击 向上偏
                addBullet(tempShake, angle - angleGap * (fireNum - bulletsLeft));
            }
            Music.Instance().playGunIDSound(gunID);
            setPlayBulletPos();
        }
    }

    /**发射子弹*/
    private void addBullet(Vector3 position, float angle) {
        // Facing left mirrors the angle by adding 180 degrees.
        if (dir == BulletCode.DIR_LEFT) {
            angle += 180;
        }
        setBulletBuff();//设置buff
        int atk = Atk;
        bool isBaoJi = false;
        // Crit chance is a percent. Buff type 0 replaces it when its value is higher, so a gun at
        // 10 with a buff of 25 gives 25. Random.Range(0, 100) returns 0 to 99, so the chance is
        // exactly that percent. A crit doubles this bullet's attack.
        int baoji = gunMakerData.range_BaoJi;
        if (GameRunSetting.getGameBuff().type == 0) {
            if (GameRunSetting.getGameBuff().value > baoji) {
                baoji = GameRunSetting.getGameBuff().value;
            }
        }
        if (UnityEngine.Random.Range(0, 100) < baoji) {//加子弹的暴击buff    下面设置 2倍攻击力
            atk = atk + Atk;
            isBaoJi = true;
        }
        BulletManager.Instance().addBullet(bulletID, position, fireBulletBuff, atk, angle, speed, gunType, isBaoJi, firePoint.transform);
    }

    /**设置子弹的BUff*/
    private void setBulletBuff() {
        fireBulletBuff.Clear();
        for (int i = 0; i < gunBuff.Length; i++) {
            // Each buff rolls on its own against its chance, so one bullet can carry several buffs
            // or none.
            if (UnityEngine.Random.Range(0f, 1f) < gunBuff[i].random) {
                fireBulletBuff.Add(getCopyBuff(gunBuff[i].bBuff));
            }
        }
    }

    private BulletBuff getCopyBuff(BulletBuff bBuff) {
        // The effect is copied into a buff object taken from BulletManager, so bullets do not hold
        // the shared definitions from BulletData.
        BulletBuff buff = BulletManager.Instance().getBulletBuff();
        buff.init(bBuff.type, bBuff.value, bBuff.time, bBuff.timeCount);
        return buff;
    }

    /// <summary>
    /// Sets attack directly, replacing the table value and any buff bonus from initGunData.
    /// </summary>
    public void ChangeAttack(int atk) {
        Atk = atk;
    }
}
