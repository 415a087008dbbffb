/*
 * Holds an enemy's stats as public fields. The base Hit only subtracts the damage from hp,
 * ignoring buffs, hit type and the critical flag, and IsDeath is true once hp is 0 or less; both
 * methods are virtual.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyBase : MonoBehaviour
{
    public int id;
    public int hp;
    public int maxHp;
    public float attack;
    public float attackDis;
    public float moveSpeed;
    public float maxMoveSpeed;
    public float atkSpeed;
    public float heroAddition = 1;
    public bool isWanted;
    public Transform centre;
    public int teachMissile;

    // 受击
    public virtual void Hit(int attack, List<BulletBuff> buff = null, EnemyHitType hitType = EnemyHitType.Gun, bool isCritical = false)
    {
        hp -= attack;
    }

    // 是否死亡
    public virtual bool IsDeath()
    {
        return hp <= 0;
    }
}
