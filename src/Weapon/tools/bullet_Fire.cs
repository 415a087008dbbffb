/*
 * Applies flame damage over time: enemies and blocks entering the trigger are collected, and every
 * 0.3 s each live one is hit with atk and a 3 s fire buff. Start derives atk from gun 1 at its
 * owned level for the player's weapon, or otherwise from companion 2 at the pet level. OnDisable
 * empties both lists, so re-enabling starts fresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class bullet_Fire : MonoBehaviour
{
		public BulletFireType fireType;
		int atk = 10;
		int tagID;
		int tagLv;

		float hitTimeMAX;
		float hitTime;

		List<BulletBuff> bBuff = new List<BulletBuff> ();
		List<EnemyBase> enemy = new List<EnemyBase> ();
		List<BlockControl> block=new List<BlockControl>();

		bool isHitOpen;
		void Start ()
		{
				BulletBuff bb = new BulletBuff ();
				bb.type = BulletType.fire;
				bb.value = 0;
				bb.time = 3;
				bb.timeCount = 0;
				bBuff.Add (bb);
				PifuData pifuData = GameData.pifuData [GameRunSetting.getPlayerID ()];
				GunMakerBaseData gmBaseData;
				if (fireType == BulletFireType.player) {
						tagID = 1;
						gmBaseData = BulletData.gunMaker [tagID];
						tagLv = GameBean.qiangxieBean [tagID].lv;
						atk = (int)BulletData.gunATK [tagID] [tagLv];
						// getAddAtk_LiaoJi acts as a fraction: atk 100 with 0.2 gives
						// (int)(2000)/100 = 20, for a total of 120.
						atk+=(int)(atk*100*LevelControl.Instance.playerObj.getAddAtk_LiaoJi())/100;
						if (GameRunSetting.getGameBuff ().type == 1) {
								atk += gmBaseData.atk * GameRunSetting.getGameBuff ().value / 100;
						}
				} else {
						int tagIDP = 2;
						gmBaseData = BulletData.liaoJiMaker [tagIDP];
						tagLv = GameRunSetting.getPetLv ();
						if (GameRunSetting.getGameMode () == GameMode.GameTryOnMap) {
								// Try-on mode forces pet level 5.
								tagLv = 5;
						}
						atk = (int)BulletData.liaojiATK [tagIDP] [tagLv];
						Debug.Log("僚机火焰伤害  atk="+atk);
				atk+=atk*(LevelControl.Instance.playerObj.petAddATK_100)/100;
				Debug.Log("拥有 皮肤僚机火焰伤害  atk="+atk);
				}
				hitTimeMAX = 0.3f;
				// hitTime starts at 0, so the first Update already deals damage.
				hitTime = 0;
				isHitOpen = false;
		}
	
		
		public void OnEnable ()
		{
		}
		public void OnDisable ()
		{
				enemy.Clear ();
				block.Clear ();
		}
		void Update ()
		{
			hitTime-=FrameworkInit.dTime;
			if(fireType==BulletFireType.player){
				LevelControl.Instance.playerObj.setTexture(true);
			}
				if (hitTime <= 0) {
						hitTime = hitTimeMAX;
						for (int i=0; i<enemy.Count; i++) {
								if (enemy [i] && !enemy [i].IsDeath () && enemy [i].gameObject.activeSelf) {
										enemy [i].Hit (atk, bBuff, EnemyHitType.Fire,false);
								} else {
										// Dead, inactive or destroyed entries are dropped, and i--
										// keeps the next entry from being skipped.
										enemy.Remove (enemy [i]);
										i--;
								}
						}
			for (int i=0; i<block.Count; i++) {
				if(block[i]){
					block[i].hit(atk);
				}else{
					block.Remove(block[i]);
					i--;
				}
			}
				}
		}

		public void OnTriggerEnter (Collider other)
		{
				if (other.tag == "Enemy") {
						EnemyBase eb = other.GetComponent<EnemyBase> ();
						if (eb != null && !eb.IsDeath ()) {
					enemy.Add (eb);
				}
		
		BlockControl bc=other.GetComponent<BlockControl>();
		if(bc!=null){
			block.Add (bc);
		}
	}
	}
	
		public void OnTriggerExit (Collider other)
		{
				if (other.tag == "Enemy") {
						EnemyBase eb = other.GetComponent<EnemyBase> ();
						if (eb != null) {
								enemy.Remove (eb);
						}
			BlockControl bc=other.GetComponent<BlockControl>();
			if(bc!=null){
				block.Remove (bc);
			}
				}
		} 
}
