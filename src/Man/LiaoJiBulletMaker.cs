/*
 * Drives a companion weapon that follows the player. Start loads its stats from
 * BulletData.liaoJiMaker and liaojiATK for gunID at the pet level. Each Update, unless the
 * companion is hidden or the game is paused, counts down time_fire and turns firing on or off
 * depending on whether an enemy lies within 10 units. Depending on gunType, it heals the player on
 * a timer, grants a one-time attack bonus, or spawns bullets through BulletManager as single
 * shots, a staggered burst or a fan. When a fireGun particle system is assigned, that system is
 * played and stopped instead, and no bullets are spawned.
 */
using UnityEngine;
using System.Collections.Generic;

public class LiaoJiBulletMaker : MonoBehaviour
{
		float time_fire;

		float timeMax_fire = 0.1f;
		float time_Onecfire;
		float timeMax_Onecfire = 0.1f;
		float time_OneNumfire;
		

		bool isOnecFirePlaying;

		int fireNum = 1;
		int fireNumCurrent;

		float angle_fire;
		float angle_range = 10;

		int bulletID;

		public int gunID;
		int gunLv;
		int Atk;
		int oAtk;
		float fAtk;
		float speed;

		int dir = 1;

		bool isFire;
		public GameObject firePoint;
		public GunBuff[] gunBuff;
		public BulletType gunType;

		public ParticleSystem gunFire;
		
		GunMakerBaseData gunMakerData;
	
		public ParticleSystem fireGun;
		Vector3 tempShake = Vector3.zero;
		int typeBullet;

		/// <summary>
		/// Reused for every shot: setBulletBuff clears and refills it right before each
		/// BulletManager.addBullet call.
		/// </summary>
		List<BulletBuff> fireBulletBuff = new List<BulletBuff> ();//动态创建的子弹附带buff

		void Start ()
		{
				initGunData ();
				if (gunFire) {
						gunFire.gameObject.SetActive (false);
				}
				if (fireGun) {
						fireGun.Stop ();
						// typeBullet 1 records that fireGun exists; setFire then plays or stops
						// it, and Update returns before any bullet logic.
						typeBullet = 1;
				}
				setFire (true);
				switch (gunType) {
				case BulletType.addAtk:
						Debug.Log("gunMakerData.atk=="+Atk+"  gunMakerData.atkLvAdd="+gunMakerData.atkLvAdd+"  gunLv="+gunLv);
						// The attack bonus is applied only once, here; Update returns early for
						// addAtk, so nothing more happens later.
						LevelControl.Instance.playerObj.setAddAtk_LiaoJi (Atk);	
						break;

				case BulletType.addHp:
						break;
				}
				// A hidden companion is deactivated; Update also checks the same setting and does
				// nothing while it is off.
				if (!GameRunSetting.getIsShowLJ()) {
						this.gameObject.SetActive(false);
				}
		}

		private void initGunData ()
		{
				gunMakerData = BulletData.liaoJiMaker [gunID];
				gunLv = GameRunSetting.getPetLv ();
				gunBuff = new GunBuff[gunMakerData.gunBuff.Count];
				for (int i=0; i<gunBuff.Length; i++) {
						gunBuff [i] = gunMakerData.gunBuff [i];
				}
				timeMax_fire = gunMakerData.time_fire;
				fireNum = gunMakerData.onceFireNum;
				angle_range = gunMakerData.range_onceFirefire;
				bulletID = gunMakerData.iconID;

				timeMax_Onecfire = gunMakerData.time_onceFireOver;
				// Gap between bullets of a staggered burst, e.g. time_onceFireOver 0.5 with
				// onceFireNum 5 gives one bullet every 0.1 s.
				time_OneNumfire = timeMax_Onecfire / fireNum;
				fireNumCurrent = fireNum;

				// Heal companions keep their power in the float fAtk and leave oAtk, and therefore
				// Atk, at 0; other types use the integer oAtk.
				if (gunType == BulletType.addHp) {
						fAtk = BulletData.liaojiATK [gunID] [gunLv];
				} else {
						oAtk = (int)BulletData.liaojiATK [gunID] [gunLv];
				}
				Atk = oAtk;
				
				// Pet bonus in percent, using integer math for Atk: oAtk 100 with petAddATK_100 20
				// gives 100 + 2000/100 = 120.
				Atk += Atk*(LevelControl.Instance.playerObj.petAddATK_100)/100;
				fAtk += fAtk*(LevelControl.Instance.playerObj.petAddATK_100)/100;

				speed = gunMakerData.speed;
		}
	
	
		public void setFire (bool fire)//发射所有
		{
				isFire = fire;
				if (gunFire) {
						gunFire.gameObject.SetActive (fire);
				}
				// The particle state changes only when fireGun was found in Start; otherwise
				// isFire alone gates bullet spawning.
				if (typeBullet == 1) {
						if (fire) {
								fireGun.Play ();
						} else {
								fireGun.Stop ();
						}
				}
		}

		public void LateUpdate ()
		{
				// Runs after movement, so the effect sits on firePoint within the same frame.
				if (fireGun) {
						fireGun.transform.position = firePoint.transform.position;
				}
		}

		public void setAngleFire (float angle)//发射角度，可看成2D下的2个按钮的组合
		{
				angle_fire = angle;
		}
	
		void updataDir (int dir)
		{
				this.dir = dir;
		}

		void Update ()
		{
				if (!GameRunSetting.getIsShowLJ()) {
						return;
				}
				if (LevelControl.isPause) {
						return;
				}
				time_fire -= Time.deltaTime;
				upData_fireOpen ();//判断fire关闭和打开

				// With fireGun present, only the on/off switching above runs, and the particle
				// system is the whole attack.
				if (typeBullet == 1) {
						return;
				}

				if (typeBullet == 2) {
						return;
				}


				// Facing comes from the player's moveState; addBullet turns shots by 180 degrees
				// when it equals BulletCode.DIR_LEFT.
				updataDir (LevelControl.Instance.playerObj.moveState);
		
		
				if (gunType == BulletType.addHp) {
						upData_addHP ();
						return;
				}
				if (gunType == BulletType.addAtk) {
						return;
				}

				if (!isFire) {
						return;
				}

				// During a staggered burst, time_fire stays at or below zero, so fire() runs every
				// frame until the burst ends and the next cooldown is set.
				if (time_fire <= 0) {
						fire ();
						if (!isOnecFirePlaying) {//一轮发射过程中不刷新固有发射频率time
								time_fire = timeMax_fire;
						}
						if (gunFire && !gunFire.isPlaying) {
								gunFire.Play ();
						}
				}
		}

		private void upData_addHP () //回血
		{
				if (time_fire <= 0) {
						//加血
						LevelControl.Instance.playerObj.setHit_100 (fAtk, 0,null);
						LevelControl.Instance.playerObj.setOpenEff (player.EFF9_addHp);
			
						time_fire = timeMax_fire;
						if (gunFire && !gunFire.isPlaying) {
								gunFire.Play ();
						}
				}
		}

		private void upData_fireOpen () //发射打开与关闭
		{
				// Switching only when the state changes avoids calling Play or Stop every frame.
				GameObject nearEnemy = LevelControl.Instance.getLiaoJiNearEnemy (transform, 10f);
				if (nearEnemy != null) {
						if (!isFire) {
								setFire (true);								
						}
				} else {
						if (isFire) {
								setFire (false);								
						}
				}
		}

		void fire ()
		{
				if (gunType == BulletType.addHp) {
						LevelControl.Instance.playerObj.setHit_100 (fAtk, 0,null);
						return;
				}
				if (gunType == BulletType.addAtk) {
						return;
				}

				int bulletsLeft = fireNum;
				float dis_Y=0f;

				if (bulletsLeft == 1) {
					tempShake.Set (firePoint.transform.position.x , firePoint.transform.position.y + dis_Y, firePoint.transform.position.z);
					addBullet (tempShake, angle_fire);
				} else {
						// Bursts longer than 0.1 s release bullets one at a time; shorter ones
						// fire the whole fan at once.
						if (timeMax_Onecfire > 0.1f) {
							isOnecFirePlaying = true;
							if(fireNumCurrent>0){
								
				Debug.Log("time_OneNumfire=="+time_OneNumfire+"       time_Onecfire=="+time_Onecfire);
								// Frame time accumulates across calls; each time it reaches
								// time_OneNumfire, one bullet leaves and the counter restarts at
								// 0.
								time_Onecfire += FrameworkInit.dTime;
								if(time_Onecfire>=time_OneNumfire){
									time_Onecfire = 0;
									fireNumCurrent--;
									tempShake.Set (firePoint.transform.position.x , firePoint.transform.position.y + dis_Y, firePoint.transform.position.z);
									addBullet (tempShake, angle_fire);
									// When the burst is done, the count is restored and the flag
									// cleared, so Update sets time_fire again.
									if(fireNumCurrent<=0){
										isOnecFirePlaying = false;
										fireNumCurrent = fireNum;
									}
								}
							}
							

						} else {
				float angle_start;
				float dis_Angle;
				
					// Fan example: angle_fire 0, angle_range 10 and fireNum 3 give a start of 5
					// and a step of 5, so shots go out at 5, 0 and -5 degrees.
					angle_start = angle_fire + angle_range / 2f;//最大角度
					dis_Angle = angle_range / (fireNum - 1f);//角度偏差
					while (bulletsLeft > 0) {
							tempShake.Set (firePoint.transform.position.x, firePoint.transform.position.y, firePoint.transform.position.z);
							addBullet (tempShake, angle_start - (dis_Angle * (fireNum - bulletsLeft)));//因为角度没随机偏移，也可用循环
							bulletsLeft--;
						}
						}
				}
		}

		private void addBullet (Vector3 position, float angle)
		{
				if (dir == BulletCode.DIR_LEFT) {
						angle += 180;
				}
				setBulletBuff ();
				BulletManager.Instance ().addBullet (bulletID, position, fireBulletBuff, Atk, angle, speed, gunType,false,firePoint.transform);
		}

		private void setBulletBuff ()
		{
				fireBulletBuff.Clear ();
				for (int i=0; i<gunBuff.Length; i++) {
						// Each buff rolls independently, with random as a probability: 0.3 means a
						// 30 percent chance per shot.
						if (Random.Range (0f, 1f) < gunBuff [i].random) {
								fireBulletBuff.Add (getCopyBuff (gunBuff [i].bBuff));
						}	
				}
		}

		private BulletBuff getCopyBuff (BulletBuff bBuff)
		{
				BulletBuff tempBuff;
				// Hands the bullet a BulletBuff obtained from BulletManager and filled with the
				// template's values, rather than the gunBuff entry itself.
				tempBuff = BulletManager.Instance ().getBulletBuff ();//清除状态
				tempBuff.init (bBuff.type, bBuff.value, bBuff.time, bBuff.timeCount);
				return tempBuff;
		}
}
