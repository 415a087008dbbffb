/*
 * Test player that moves along world Z from the horizontal input axis, turning to face its
 * direction of travel. Each frame it also picks the nearest enemy inside a view cone as its
 * target. The chosen target is tinted red, and when the choice changes the previous one is reset
 * to white. WingPlaneController reads facingRight and target from this component.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestPlayerController : MonoBehaviour
{
	private void Start()
	{
		this.facingRight = true;
		this.preTarget = this.target;
	}

	private void Update()
	{
		float axis = Input.GetAxis("Horizontal");
		if (axis < 0f && this.facingRight)
		{
			this.facingRight = !this.facingRight;
			base.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		}
		if (axis > 0f && !this.facingRight)
		{
			this.facingRight = !this.facingRight;
			base.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		}
		// Movement is always along world forward; facing only changes the rotation, and negative
		// axis values move backward.
		base.transform.position += Vector3.forward * axis * this.speed * Time.deltaTime;
		this.target = this.GetMinDistanceEnemy(this.GetEnemies());
		if (this.target != null)
		{
			this.target.GetComponent<Renderer>().material.color = Color.red;
		}
		// preTarget remembers last frame's pick so only the enemy that lost targeting is
		// recoloured, and it also works when the new target is null.
		if (this.target != this.preTarget)
		{
			if (this.preTarget != null)
			{
				this.preTarget.GetComponent<Renderer>().material.color = Color.white;
			}
			this.preTarget = this.target;
		}
	}

	public Transform GetTarget()
	{
		return this.target;
	}

	private Transform GetMinDistanceEnemy(List<Transform> enemyList)
	{
		if (enemyList.Count == 0)
		{
			return null;
		}
		if (enemyList.Count == 1)
		{
			return enemyList[0].transform;
		}
		// The loop starts again at index 0, comparing the first enemy with itself harmlessly. The
		// strict comparison lets ties keep the earlier enemy.
		float minDistance = Vector3.Distance(base.transform.position, enemyList[0].position);
		int index = 0;
		for (int i = 0; i < enemyList.Count; i++)
		{
			if (minDistance > Vector3.Distance(base.transform.position, enemyList[i].position))
			{
				minDistance = Vector3.Distance(base.transform.position, enemyList[i].position);
				index = i;
			}
		}
		return enemyList[index].transform;
	}

	private List<Transform> GetEnemies()
	{
		List<Transform> enemiesInView = new List<Transform>();
		// Only colliders on the enemyMask layers within detectRadius of the player are considered.
		this.enemies = Physics.OverlapSphere(base.transform.position, this.detectRadius, this.enemyMask);
		if (this.enemies.Length > 0)
		{
			for (int i = 0; i < this.enemies.Length; i++)
			{
				// Half the view angle is allowed on each side of forward, so viewAngle 90 admits
				// enemies within 45 degrees of the facing direction.
				if (Vector3.Angle(base.transform.forward, this.enemies[i].transform.position - base.transform.position) < this.viewAngle * 0.5)
				{
					enemiesInView.Add(this.enemies[i].transform);
				}
			}
		}
		return enemiesInView;
	}

	public float speed;

	public float detectRadius;

	public LayerMask enemyMask;

	public float viewAngle;

	public bool facingRight;

	public Transform target;

	private Transform preTarget;

	private Collider[] enemies;
}
