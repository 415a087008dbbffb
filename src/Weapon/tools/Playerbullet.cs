/*
 * Player bullet fetched and returned through BulletManager. setInit stores attack, buffs, angle
 * and speed and orients the bullet. Each frame, lock-on bullets step by moveV3 and steer toward
 * the nearest enemy, while all others fly along -transform.right. Impacts, leaving the screen or a
 * 4 s lifetime only set isRemove; LateUpdate performs the removal. On an enemy hit, buffs decide
 * whether the bullet explodes with splash damage, passes through, or bursts into four lock-on
 * bullets.
 */
using UnityEngine;
using System.Collections.Generic;

public class Playerbullet : MonoBehaviour
{
	
		public  int   ID ;
		public BulletType type;
		private int atk;
		float speed = 20;

		/// <summary>
		/// Splash radii: r_liudan for obusier explosions, r_BaoZha for bullets carrying a bomb
		/// buff.
		/// </summary>
		float r_liudan = 3;
		float r_BaoZha = 3;

		public List<BulletBuff> bBuff = new List<BulletBuff> ();//子弹附带buff
		private float range;
		
		private float offx;
		private float offy;
		
		Vector3 moveV3 = Vector3.zero;
		
		private float time;
		
		private static int Count;

		GameObject lockOn_Enemy;

		float time_lockOnRefresh;
		float timeMax_lockOnRefresh = 0.2f;

		float angle;

		bool isRemove;
		bool isBaoJi;
		bool isOutScreen;//镜头外飞出
		void Start ()
		{
		}

		public void setInit (List<BulletBuff> bBuffs, int Atk, float angle, float speed, BulletType type,bool isBaoJi,Transform firePoint)
		{

				copyList (bBuffs);
		// Bullets are reused, so ID 10's rigidbody velocity is cleared before the next flight.
		if (ID == 10) {
			Rigidbody rg = GetComponent <Rigidbody> ();
			rg.velocity = Vector3.zero;
		}
		
				this.type = type;
				moveV3.Set (0, 0, 0);
		// Before guide step 106, or in try-on mode, every bullet gets 9999999 attack.
		if (GameData.guideProgress < 106||GameRunSetting.getGameMode() == GameMode.GameTryOnMap) {
						Atk=9999999;
				}
				atk = Atk;
				time = 0;
				this.angle = angle;
				this.speed = speed;
				this.isBaoJi=isBaoJi;
				
				
				
				offx = MyFUNC.getX_ (angle, speed);
				offy = MyFUNC.getY_ (angle, speed);
				moveV3.Set (offx, offy, 0);
				// moveV3 is a per-frame step sized with the current dTime; ai_lockOn recomputes it
				// every frame.
				moveV3 *= FrameworkInit.dTime;

				Quaternion roate = Quaternion.Euler(0, 0, angle);
				
				if (firePoint != null) {
						transform.rotation = firePoint.rotation;
			// tempAngleZ is the angle between firePoint.forward flattened onto the XY plane and
			// the X axis, and the dot product equals firePoint's z. Example: tempAngleZ 30 and
			// angle 10 give 20 when z > 0, otherwise 220.
			float tempAngleZ=Vector3.Angle(Vector3.ProjectOnPlane(firePoint.forward,Vector3.forward),Vector3.right);
			if(Vector3.Dot(firePoint.position,Vector3.forward)>0){
				transform.eulerAngles=new Vector3(0,0,tempAngleZ-angle);
			}else{
				transform.eulerAngles=new Vector3(0,0,tempAngleZ+180+angle);
			}
		}

				lockOn_Enemy = null;
				isRemove = false;
				isOutScreen=false;
		}
		
		private void copyList (List<BulletBuff> bBs)
		{
				this.bBuff.Clear ();
				if (bBs != null) {
						for (int i=0; i<bBs.Count; i++) {
								this.bBuff.Add (bBs [i]);
						}
				}
		}

		void Update ()
		{
				if (LevelControl.isPause) {
						return;
				}
				if (type == BulletType.lockon) {
						transform.position += moveV3;
				} else {
						transform.position += (-speed * transform.right) * FrameworkInit.dTime;
				}
				time += FrameworkInit.dTime;
				// Non-lock-on bullets expire after 4 s; lock-on bullets end only off screen or on
				// impact.
				if (time > 4 && type != BulletType.lockon) {
						isRemove = true;
				}
				
				updata_outScreen ();
				updata_AI ();
		}

		private void updata_AI ()//功能开启
		{
				switch (type) {
				case BulletType.lockon:
						ai_lockOn ();
						break;
				case BulletType.obusier:
						ai_obusier ();
						break;
				}
		}

		private void updata_outScreen ()
		{
				// Split bullets burst into four lock-on bullets on leaving the screen with margin
				// 0.1; other bullets are only flagged out-of-screen, so LateUpdate skips their
				// impact effects.
				if (getIsSplit ()) {//超出镜头外
						if (!LevelControl.Instance.InThisScreen (this.gameObject, 0.1f)) {
								addSplitBullet ();
								isRemove = true;
						}
				} else {
						if (!LevelControl.Instance.InThisScreen (this.gameObject, 0f)) {
								isRemove = true;
								isOutScreen = true;
						}
				}
		}

		private void ai_lockOn ()
		{
				// Without a target, the bullet searches every 0.2 s and keeps flying straight at
				// angle.
				if (lockOn_Enemy == null) {//锁敌	
					time_lockOnRefresh -= FrameworkInit.dTime;
					if(time_lockOnRefresh<=0){
						GameObject nearEnemy = LevelControl.Instance.getNearEnemy (transform);
						if (nearEnemy != null&&nearEnemy.active) {
								EnemyBase eb = nearEnemy.GetComponent<EnemyBase> ();
								if (eb != null && !eb.IsDeath()&&eb.gameObject.active) {
									lockOn_Enemy=nearEnemy;
								}
						}
						time_lockOnRefresh=timeMax_lockOnRefresh;
					}
						moveV3.Set (offx, offy, 0);
						moveV3 *= FrameworkInit.dTime;
						transform.rotation = Quaternion.Euler (0, 0, angle);
				} else {//角度追击						
					EnemyBase eb = lockOn_Enemy.GetComponent<EnemyBase> ();
					if (eb != null) {
							if (eb.IsDeath()||!eb.gameObject.active) {
									lockOn_Enemy = null;
									return;
							}
					}
					

								float currentAngle = MyFUNC.getAngle (transform.position.x, transform.position.y, eb.centre.position.x ,eb.centre.position.y );

					
					// A result of -1 subtracts 10 degrees per frame and 1 adds 10 degrees; any
					// other result snaps straight to currentAngle.
					int typeAngle=MyFUNC.getStartAngleToEndAngleType(angle,currentAngle,15f);
					
					if(typeAngle==-1){
						angle-=10f;
					}else if(typeAngle==1){
						angle+=10f;
					}else{
						angle=currentAngle;
					}
					offx = MyFUNC.getX_(angle, speed);
					offy = MyFUNC.getY_(angle, speed);
					
					moveV3.Set (offx, offy, 0);
					moveV3 *= FrameworkInit.dTime;
					transform.rotation = Quaternion.Euler (0, 0, angle);
				}	
		}
		private void ai_obusier ()//抛物线
		{
		}
		
	
		public void LateUpdate ()//延迟使子弹能覆盖enemy
		{
				// isRemove is cleared first, so remove() runs once per flag.
				if (isRemove) {
						isRemove = false;
				if (!isOutScreen) {
						if (ID == 7) {
					EffManager.Instance().addEff(EffManager.EFF_bullet_sqBomb,transform.position,0.5f);
						}
						if (ID == 7) {
					EffManager.Instance().addEff(EffManager.EFF_bullet_hit,transform.position,0.5f);
						}
				}
						remove ();
				}
		}

		public void remove (float dTime=0)
		{
				// Returns the buff objects to BulletManager before the bullet itself, which goes
				// back optionally after dTime.
				BulletManager.Instance().removeBulletBuff (bBuff);
				BulletManager.Instance ().remove (this.transform,dTime);
		}

		private void OnTriggerEnter (Collider other)
		{ 
				if (other.tag == "Enemy") {
						EnemyBase eb = other.GetComponent<EnemyBase> ();
						if (eb != null && !eb.IsDeath()) {
				// With a bomb buff, eb takes a direct hit and others within r_BaoZha take splash
				// damage, then the bullet is removed even if it also penetrates.
				if (getIsBoom()) {
						setBombR (r_BaoZha, atk, eb);
						EffManager.Instance().addEff(EffManager.EFF_BulletBomb,transform.position,1f);
						isRemove = true;
			}else if(type==BulletType.obusier){
				// Grenade-type bullets splash without a direct target, so every enemy within
				// r_liudan, this one included, takes atk once.
				setBombR(r_liudan,atk,null);
				EffManager.Instance().addEff(EffManager.EFF_ThrowGrenade,transform.position+Vector3.up,1f);
				isRemove = true;
			}else {
							eb.Hit (atk, bBuff, getHitType(),isBaoJi);
							// Penetrating bullets keep flying after a hit; otherwise a split
							// bullet also bursts here.
							if (!getIsPenetrate ()) {
									if (getIsSplit ()) {
											addSplitBullet ();
									}
									isRemove = true;
							}
				if (ID == 0||ID == 8||ID == 11||ID == 12||ID == 13||ID == 14||ID == 2||ID == 9) {
					// The effect's direction follows the sign of offx, which setInit fixes for
					// non-lock-on bullets.
					EffManager.Instance().addEff_dir(EffManager.EFF_bullet8_Fire,transform.position+new Vector3(Random.Range(-0.2f,0.2f),Random.Range(-0.5f,0.5f),0),offx>0?1:-1,0.5f);
				}
						}	
				}
				// Blocks are damaged only when their collider is tagged Enemy.
				BlockControl  bc=other.GetComponent<BlockControl>();
			if(bc!=null){
				bc.hit(atk);
			}
				
		} else if (other.tag == "OneWayUp" || other.tag == "OneWayDown") {
			// Lets the bullet pass one-way platforms by ignoring collision with the tagged
			// object's parent collider.
			Physics.IgnoreCollision(other.transform.parent.GetComponent<Collider>(),gameObject.GetComponent<Collider>());
		}else if(other.tag == "Map"){
			switch (type) {
			case BulletType.obusier:
					setBombR(r_liudan,atk,null);
				EffManager.Instance().addEff(EffManager.EFF_ThrowGrenade,transform.position+Vector3.up,1f);
				break;
			}
			// Any bullet touching Map is removed; obusier bullets explode first.
			isRemove = true;
		}
}

private void setBombR(float r,int atk,EnemyBase eb){
		if (eb != null && !eb.IsDeath()) {
			eb.Hit (atk, null, EnemyHitType.Gun, false);
		}
	
	for (int i=0; i<LevelControl.enemyList.Count; i++) {
		Transform enemyCentre=LevelControl.enemyList[i];
		float distance=Vector3.Distance(enemyCentre.position,transform.position);
		if(distance<r){
			EnemyBase nearbyEnemy=enemyCentre.parent.GetComponent<EnemyBase>();
			// eb is skipped because it already took the direct hit; distance is measured from each
			// enemyList centre, and < r is strict.
			if(nearbyEnemy!=null&&!nearbyEnemy.IsDeath()&&!nearbyEnemy.Equals(eb)){
					nearbyEnemy.Hit(atk,null,EnemyHitType.Gun,false);
			}
		}
	}
}

private EnemyHitType getHitType ()
{
		if (type == BulletType.fire) {
				return EnemyHitType.Fire;
		} else if (type == BulletType.ice) {
				return EnemyHitType.Ice;
		} else if (type == BulletType.laser) {
				return EnemyHitType.Laser;
		}
		return EnemyHitType.Gun;
}

private bool getIsPenetrate ()
{
		for (int i=0; i<bBuff.Count; i++) {
				if (bBuff [i].type == BulletType.penetrate) {
						return true;
				}
		}
		return false;
}

private bool getIsBoom ()
{
		for (int i=0; i<bBuff.Count; i++) {
				if (bBuff [i].type == BulletType.bomb) {
						return true;
				}
		}
		return false;
}

private bool getIsSplit ()
{
		
		if (type == BulletType.split) {//飞镖型（破裂型）
				return true;
		}
		return false;
}
		
private void addSplitBullet ()
{
		EffManager.Instance().addEff(EffManager.EFF_BulletBomb,transform.position,0.5f);
		int currentAngle = 0;
		// Four children at 360/4 = 90 degree steps, i.e. 0, 90, 180 and 270, each at half speed,
		// lock-on, ID 7.
		int max = 4;
		for (int i=0; i<max; i++) {
				// Each child gets its own buff copies, because every bullet returns its buffs to
				// BulletManager on removal.
				List<BulletBuff> splitBuffs = new List<BulletBuff> ();
				for (int j=0; j<bBuff.Count; j++) {
						splitBuffs.Add ( getCopyBuff(bBuff [j]));
				}
				BulletManager.Instance ().addBullet (7, transform.position,splitBuffs, atk, currentAngle + i * (360 / max), speed / 2, BulletType.lockon,isBaoJi,null);
		}

}

private BulletBuff getCopyBuff (BulletBuff bBuff)
{
		BulletBuff tempBuff =BulletManager.Instance().getBulletBuff ();
		tempBuff.init (bBuff.type,bBuff.value,bBuff.time,bBuff.timeCount);
		return tempBuff;
}
}
