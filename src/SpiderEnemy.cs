/*
 * Drives a shooting enemy each physics step: health is mirrored to a slider, a hit plays a short
 * tint-and-squash flash, and otherwise, while the player is alive and within 7 units on both axes,
 * 4-second silent and firing phases alternate, with Attack1 or Attack2 firing bullets.
 * OnTriggerEnter2D lowers health and sets hit, which pauses all attack timers until the flash
 * ends. Once health is not above zero, the next step spawns effects, a key and points, credits the
 * player and destroys the enemy.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpiderEnemy : MonoBehaviour
{
	public GameObject Player;
	public GameObject bullet;
	public GameObject point;
	public GameObject points;
	public GameObject deathParticle;
	public GameObject hitEffect;
	public GameObject key;
	public Slider enemyHealthBar;

	private Animator anim;
	/// <summary>
	/// These flags keep a pattern going: while either is set, the random pick is skipped and that
	/// pattern repeats.
	/// </summary>
	private bool firingStart1 = false;
	private bool firingStart2 = false;
	/// <summary>
	/// Flipped each time delay runs out; since it starts false, the first 4 seconds near the player
	/// are silent.
	/// </summary>
	private bool shootFlag = false;

	private float health = 100;
	private float coolDown = 0.1f;
	private int killPoints = 200;
	private int num = 10;
	private int multiShots = 7;
	private float delay = 4;

	// Sound effect
	public AudioClip shootSound; // Sound when enemy shoot
	public AudioClip deathBurst; // Sound for explosion
	public AudioClip deathVoice; // Sound for death;


	public bool hit = false;
	public Material hitMaterial;
	public Material defaultMaterial;
	public float amplitude = 0.2f;
	public float blinkSpeed = 40f;
	private SpriteRenderer EnemySprite;
	private float flashCounter = 0.2f;
	private float x0;
	private float y0;

	void Start()
	{
		anim = GetComponent<Animator> ();
		EnemySprite = GetComponent<SpriteRenderer> ();
		x0 = transform.localScale.x;
		y0 = transform.localScale.y;
	}


	void FixedUpdate()
	{
		enemyHealthBar.value = health;


		if (health > 0)
		{
			if (hit)
			{
				if (flashCounter > 0)
				{
					flashCounter -= Time.deltaTime;
					EnemySprite.material = hitMaterial;
					// Width and height move by one sine in opposite directions; with amplitude
					// 0.2, width swings between x0 - 0.2 and x0 + 0.2.
					transform.localScale = new Vector2(x0 - amplitude*Mathf.Sin(blinkSpeed*Time.time), y0 + amplitude *Mathf.Sin(blinkSpeed *Time.time));

				}
				else
				{
					hit = false;
					flashCounter = 0.2f;
					EnemySprite.material = defaultMaterial;
					transform.localScale = new Vector2(x0, y0);
				}
			}
			else
			{
				if (Mathf.Abs(transform.position.x - Player.transform.position.x) < 7)
				{
					if (Mathf.Abs(transform.position.y - Player.transform.position.y) < 7
					    && Player.GetComponent<OruController>().health > 0)
					{
						// Counts only while the player is in range and no flash plays; each time
						// it passes zero the phase flips and any Attack2 spin ends.
						delay -= Time.deltaTime;
						if (delay < 0)
						{
							shootFlag = !shootFlag;
							delay = 4;
							firingStart2 = false;
						}


						// The cooldown keeps draining in the silent phase, so the first shot of a
						// firing phase goes out on its first step.
						coolDown -= Time.deltaTime;
						if (coolDown < 0 && shootFlag)
						{
							// Range with int bounds excludes 3, giving 0, 1 or 2: a new pattern is
							// Attack1 one time in three and Attack2 otherwise.
							int attack = Random.Range(0, 3);
							if (firingStart1)
							{
								Attack1();
							}
							else if (firingStart2)
							{
								Attack2();
							}
							else if (attack == 0)
							{
								Attack1();
							}
							else
							{
								Attack2();
							}
						}
						else
						{
							anim.SetBool("attack", false);
						}
					}
				}
			}
		}
		else
		{
			Instantiate(deathParticle, transform.position, Quaternion.identity);
			Instantiate(key, transform.position, Quaternion.identity);
			GameObject killPoint = Instantiate(points, transform.position, Quaternion.identity);
			killPoint.GetComponent<killPoints>().points = this.killPoints;
			if (SoundManager.instance.audioSound)
			{
				AudioSource.PlayClipAtPoint(deathBurst, GameManager.instance.mainCamPosition, 0.8f);
				AudioSource.PlayClipAtPoint(deathVoice, GameManager.instance.mainCamPosition, 1f);
				GameManager.instance.PlayApplauseSound();
			}

			Destroy(gameObject);
			// Disabled until the frame's end destroys it, so no later physics step repeats the death.
			enabled = false;
			Player.GetComponent<OruController>().killedEnemies++;
			Player.GetComponent<OruController>().killingPoints += this.killPoints;

		}
	}

	void Attack1()
	{
		// Bursts up to seven aimed shots 0.3 s apart; the eighth call fires nothing, refills the
		// count and clears firingStart1, so the next shot picks anew.
		if (multiShots > 0)
		{
			multiShots--;
			Vector2 shootDirection = transform.position - Player.transform.position;
			shootDirection.Normalize();
			anim.SetBool("attack", true);
			GameObject bullet_clone = Instantiate(bullet, (Vector2)transform.position, Quaternion.identity);
			bullet_clone.GetComponent<PowerController>().boss = true;
			bullet_clone.GetComponent<PowerController>().shooterValue = 1;
			bullet_clone.GetComponent<Rigidbody2D>().velocity = shootDirection * -3.5f;
			Destroy(bullet_clone, 4f);
			if (SoundManager.instance.audioSound)
			{
				AudioSource.PlayClipAtPoint(shootSound, new Vector3(transform.position.x, transform.position.y, -10), 1f);
			}

			firingStart1 = true;
			coolDown = 0.3f;
		}
		else
		{
			firingStart1 = false;
			multiShots = 7;
		}
	}
	void Attack2()
	{
		// Stays set until delay next runs out, so this spin fires every 0.1 s for the rest of the
		// firing phase.
		firingStart2 = true;
		anim.SetBool("attack", true);
		coolDown = 0.1f;
		GameObject bullet_clone = Instantiate(bullet, transform.position, Quaternion.identity);
		bullet_clone.GetComponent<PowerController>().boss = true;
		Transform SpinTransform = gameObject.transform.GetChild(0);
		Vector3 euler = SpinTransform.eulerAngles;
		euler.z += 30;
		SpinTransform.eulerAngles = euler;
		Vector2 bulletDir = transform.position - point.transform.position;
		bulletDir.Normalize();
		bullet_clone.GetComponent<Rigidbody2D>().velocity = bulletDir * 2.5f;
		bullet_clone.GetComponent<PowerController>().shooterValue = 1;
		if (SoundManager.instance.audioSound)
		{
			AudioSource.PlayClipAtPoint(shootSound, new Vector3(transform.position.x, transform.position.y, -10), 1f);
		}

		Destroy(bullet_clone, 4f);
	}


	void OnTriggerEnter2D(Collider2D other)
	{
		// Layer 13: a laser component deals 6; otherwise damage applies only with shooterValue 0,
		// which excludes bullets this enemy sets to 1.
		if (other.gameObject.layer == 13)
		{
			if (other.gameObject.GetComponent<laser>())
			{
				health -= 6f;
				GameObject hitSparkle1 = Instantiate(hitEffect, transform.position, Quaternion.identity);
				Destroy(hitSparkle1, 1f);
				hit = true;
				return;
			}
			else if (other.gameObject.GetComponent<PowerController>().shooterValue == 0)
			{

				GameObject hitSparkle = Instantiate(hitEffect, transform.position, Quaternion.identity);
				Destroy(hitSparkle, 1f);
				hit = true;
				// powerSeq 1, 2 and 3 deal 3, 4.5 and 6; other values still flash but deal
				// nothing.
				switch (other.gameObject.GetComponent<PowerController>().powerSeq)
				{
				case 1:
					health -= 3f;
					break;
				case 2:
					health -= 4.5f;
					break;
				case 3:
					health -= 6f;
					break;
				default:
					break;
				}
			}
		}
		else if (other.gameObject.layer == 17)
		{
			hit = true;
			// Health is set rather than reduced, so this contact kills on the next physics step.
			health = -7.5f;
			GameObject hitSparkle = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(hitSparkle, 1f);
		}
		else if (other.gameObject.layer == 18)
		{
			health -= 7.5f;
			GameObject hitSparkle = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(hitSparkle, 1f);
			hit = true;
		}

	}
}
