/*
 * Projectile that moves along its forward direction at speed and destroys itself after three
 * seconds or on touching an Enemy-tagged collider. SetHomingTrue and SetTarget switch it to
 * steering toward a transform.
 */
using System;
using UnityEngine;

public class TestBullet : MonoBehaviour
{
	private void Start()
	{
		UnityEngine.Object.Destroy(base.gameObject, 3f);
	}

	public void SetHomingTrue()
	{
		this.isHoming = true;
	}

	public void SetTarget(Transform target)
	{
		this.target = target;
	}

	private void Update()
	{
		// When the target is destroyed or unset, the bullet keeps flying straight on its current
		// heading.
		if (this.isHoming && this.target != null)
		{
			Quaternion b = Quaternion.LookRotation(this.target.position - base.transform.position);
			// Slerp by deltaTime times damping turns a fraction of the way each frame; with
			// damping 10 at 60 fps that is about a sixth per frame, so the bullet curves toward
			// the target instead of snapping to it.
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, b, Time.deltaTime * this.damping);
			base.transform.position += base.transform.forward * Time.deltaTime * this.speed;
		}
		else
		{
			base.transform.position += base.transform.forward * Time.deltaTime * this.speed;
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Enemy")
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public float speed;

	private bool isHoming;

	private Transform target;

	public float damping = 10f;
}
