/*
 * Companion drone that eases toward targetPos, mirrors the player's facing, and attacks while the
 * player's TestPlayerController has a target. Fire runs every frame a target exists and applies
 * the chosen WingPlaneShootingType: a fan of bullets, flame particles, a timed laser line, or a
 * fan of homing TestBullets. UnFire only affects Flame, stopping its particles once the target is
 * lost. The timed modes share nextFire, so fireRate seconds must pass between volleys.
 */
using System;
using UnityEngine;

public class WingPlaneController : MonoBehaviour
{
	private void Start()
	{
		this.myTransform = base.transform;
		this.anim = base.GetComponent<Animation>();
		// A Player-tagged object carrying TestPlayerController must exist when Start runs.
		this.controller = GameObject.FindGameObjectWithTag("Player").GetComponent<TestPlayerController>();
	}

	private void Update()
	{
		if (this.controller.facingRight)
		{
			base.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		}
		else
		{
			base.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		}
		// Lerp by moveSpeed times deltaTime closes a fraction of the gap each frame; for example,
		// moveSpeed 5 at 60 fps covers about 8% per frame, which gives an eased follow.
		this.myTransform.position = Vector3.Lerp(this.myTransform.position, this.targetPos.position, this.moveSpeed * Time.deltaTime);
		if (this.controller.target != null)
		{
			this.Fire();
		}
		if (this.controller.target == null)
		{
			this.UnFire();
		}
	}

	private void Fire()
	{
		switch (this.shootingType)
		{
		case WingPlaneShootingType.Normal:
			if (Time.time >= this.nextFire)
			{
				this.anim.Play("WingAttack");
				this.anim.PlayQueued("WingIdle");
				this.nextFire = Time.time + this.fireRate;
				// With extraBullet 2 and angle 10, bullets are spawned at +10, +20, -10 and -20
				// degrees about the local X axis, plus one straight, five in all.
				if (this.extraBullet != 0)
				{
					for (int i = 1; i <= this.extraBullet; i++)
					{
						UnityEngine.Object.Instantiate(this.bullet, this.firePos.position, this.firePos.rotation * Quaternion.Euler(new Vector3(i * this.angle, 0f, 0f)));
					}
					for (int j = 1; j <= this.extraBullet; j++)
					{
						UnityEngine.Object.Instantiate(this.bullet, this.firePos.position, this.firePos.rotation * Quaternion.Euler(new Vector3(-j * this.angle, 0f, 0f)));
					}
				}
				UnityEngine.Object.Instantiate(this.bullet, this.firePos.position, this.firePos.rotation);
			}
			break;
		case WingPlaneShootingType.Flame:
		{
			// Flame has no fire-rate gate: particles are started whenever they are stopped and
			// keep running until UnFire stops them.
			for (int k = 0; k < this.particles.Length; k++)
			{
				ParticleSystem particleSystem = this.particles[k];
				if (!particleSystem.isPlaying)
				{
					particleSystem.Play();
				}
			}
			break;
		}
		case WingPlaneShootingType.Laser:
		{
			// The line's start follows firePos every frame, even between shots.
			this.line.SetPosition(0, this.firePos.position);
			if (this.controller.target != null && Time.time >= this.nextFire)
			{
				this.anim.CrossFade("WingAttack");
				this.anim.CrossFadeQueued("WingIdle");
				this.nextFire = Time.time + this.fireRate;
				RaycastHit raycastHit;
				// The ray stops only at Obstacle-layer colliders; with no hit, the line extends
				// the full range along firePos.forward.
				if (Physics.Raycast(this.firePos.position, this.firePos.forward, out raycastHit, this.range, 1 << LayerMask.NameToLayer("Obstacle")))
				{
					this.line.SetPosition(1, raycastHit.point);
					this.laserAnim.Play("Laser");
				}
				else
				{
					this.line.SetPosition(1, this.firePos.position + this.range * this.firePos.forward);
					this.laserAnim.Play("Laser");
				}
			}
			break;
		}
		case WingPlaneShootingType.Homing:
			if (this.controller.target != null && Time.time >= this.nextFire)
			{
				this.anim.Play("WingAttack");
				this.anim.PlayQueued("WingIdle");
				this.nextFire = Time.time + this.fireRate;
				if (this.extraBullet != 0)
				{
					for (int l = 1; l <= this.extraBullet; l++)
					{
						GameObject angledBullet = UnityEngine.Object.Instantiate(this.bullet, this.firePos.position, this.firePos.rotation * Quaternion.Euler(new Vector3(l * this.angle, 0f, 0f)));
						// Each bullet stores the target chosen at firing time, so later target
						// changes do not redirect bullets already in flight.
						angledBullet.GetComponent<TestBullet>().SetHomingTrue();
						angledBullet.GetComponent<TestBullet>().SetTarget(this.controller.target);
					}
					for (int m = 1; m <= this.extraBullet; m++)
					{
						GameObject oppositeBullet = UnityEngine.Object.Instantiate(this.bullet, this.firePos.position, this.firePos.rotation * Quaternion.Euler(new Vector3(-m * this.angle, 0f, 0f)));
						oppositeBullet.GetComponent<TestBullet>().SetHomingTrue();
						oppositeBullet.GetComponent<TestBullet>().SetTarget(this.controller.target);
					}
				}
				GameObject straightBullet = UnityEngine.Object.Instantiate(this.bullet, this.firePos.position, this.firePos.rotation);
				straightBullet.GetComponent<TestBullet>().SetHomingTrue();
				straightBullet.GetComponent<TestBullet>().SetTarget(this.controller.target);
			}
			break;
		}
	}

	private void UnFire()
	{
		if (this.shootingType == WingPlaneShootingType.Flame)
		{
			for (int i = 0; i < this.particles.Length; i++)
			{
				if (this.particles[i].isPlaying)
				{
					this.particles[i].Stop();
				}
			}
		}
	}

	public float moveSpeed;

	public GameObject bullet;

	public WingPlaneShootingType shootingType;

	public Transform targetPos;

	public float fireRate;

	public Transform firePos;

	public int extraBullet;

	public float angle;

	public ParticleSystem[] particles;

	public float range;

	public Animation laserAnim;

	public LineRenderer line;

	/// <summary>
	/// Time.time at or after which the next timed volley may fire; it starts at 0, so the first
	/// shot is immediate.
	/// </summary>
	private float nextFire;

	private bool facingRight;

	private Transform myTransform;

	private Animation anim;

	private TestPlayerController controller;
}
