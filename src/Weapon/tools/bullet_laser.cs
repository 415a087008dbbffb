/*
 * Deals laser beam damage. Like the flame component, it gathers enemies and blocks inside its
 * trigger, and every 0.3 s plays gun tagID's sound and hits each live one with atk and a laser
 * buff. atk comes from gun tagID, 6 by default, at its owned level.
 */
using UnityEngine;
using System.Collections.Generic;

public class bullet_laser : MonoBehaviour
{
		int atk = 10;
		public int tagID=6;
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
				bb.type = BulletType.laser;
				bb.value = 0;
				bb.time = 3;
				bb.timeCount = 0;
				bBuff.Add (bb);
				PifuData pifuData = GameData.pifuData [GameRunSetting.getPlayerID ()];
				GunMakerBaseData gmBaseData = BulletData.gunMaker [tagID];
				tagLv = GameBean.qiangxieBean [tagID].lv;
				atk = (int)BulletData.gunATK [tagID] [tagLv];
			Debug.Log("Atk11==="+atk);
				atk+=(int)(atk*100*LevelControl.Instance.playerObj.getAddAtk_LiaoJi())/100;
				if (GameRunSetting.getGameBuff ().type == 1) {
						// The game buff adds a percentage of the base table value: base 100,
						// getAddAtk_LiaoJi 0.2 and buff value 50 give 120 + 50 = 170.
						atk += (int)BulletData.gunATK [tagID] [tagLv] * GameRunSetting.getGameBuff ().value / 100;
				}
				Debug.Log("Atk12==="+atk);
		hitTimeMAX = 0.3f;
				hitTime = 0;
				isHitOpen = false;
		}
	
		void Update ()
		{
		hitTime-=FrameworkInit.dTime;
			if (hitTime <= 0) {
					hitTime=hitTimeMAX;
					Music.Instance().playGunIDSound(tagID);
						for (int i=0; i<enemy.Count; i++) {
								if (enemy [i] && !enemy [i].IsDeath () && enemy [i].gameObject.activeSelf) {
										enemy [i].Hit (atk, bBuff, EnemyHitType.Laser,false);
								} else {
										enemy.Remove (enemy [i]);
										// i-- after removal keeps the loop on the element that
										// shifted into slot i.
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
				// Blocks are collected only from Enemy-tagged colliders and are dropped on exit
				// the same way.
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
