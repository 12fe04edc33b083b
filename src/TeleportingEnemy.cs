/*
 * Runs a hide-and-shoot enemy: while the player is alive and within 7 units on both axes,
 * FixedUpdate counts a 3-second cycle, fires aimed bullets in part of it, then hides and disables
 * the collider. show later moves it 5 units sideways and schedules attack, which makes it hittable
 * again. Hits pause the cycle during the flash; at zero health it credits a door, spawns effects
 * and points, and is destroyed.
 */
using UnityEngine;

public class TeleportingEnemy : MonoBehaviour
{
	public GameObject Player;
	public GameObject bullet;
	public GameObject deathParticle;
	public GameObject hitEffect;
	public GameObject points;
	public GameObject door;

	public bool multiKey;
	private Animator anim;
	private bool hide = false;
	private Vector2 pos;

	private float delay = 3;
	private float showTime = 1.2f;
	/// <summary>
	/// Negated before each move in show, so the enemy alternates between +5 and -5 and shuttles
	/// between two spots.
	/// </summary>
	private float range = -5f;
	private float cooldown = 0.33f;
	public float health = 100;
	private int killPoints = 150;

	// Sound effect
	public AudioClip teleportingSound; //Sound when enemy teleporting
	public AudioClip death; //death burst
	public AudioClip deathVoice; // Sound when dying


	public bool hit = false;
	public Material hitMaterial;
	public Material defaultMaterial;
	public float amplitude = 0.2f;
	public float blinkSpeed = 40f;
	private SpriteRenderer EnemySprite;
	float flashCounter = 0.2f;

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
		if (health > 0)
		{
			
			if (hit)
			{
				if (flashCounter > 0)
				{
					flashCounter -= Time.deltaTime;
					EnemySprite.material = hitMaterial;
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
						if (!hide)
						{
							delay -= Time.deltaTime;
							cooldown -= Time.deltaTime;

							// Shots fire only while delay is between 2.5 and 1.5, from 0.5 s to
							// 1.5 s into the cycle, one per 0.333 s cooldown: about three per
							// cycle.
							if (delay < 2.5f && cooldown < 0 && delay >1.5f)
							{
								cooldown = 0.333f;
								Vector2 shootDirection = transform.position - Player.transform.position;
								shootDirection.Normalize();
								GameObject bullet_clone = Instantiate(bullet, transform.position, Quaternion.identity);
								bullet_clone.GetComponent<PowerController>().shooterValue = 1;
								bullet_clone.GetComponent<Rigidbody2D>().velocity = shootDirection * -1.8f;
								// Bullets moving right are turned 180 degrees about y, mirroring
								// them.
								if (bullet_clone.GetComponent<Rigidbody2D>().velocity.x > 0)
								{
									Vector3 euler = bullet_clone.transform.eulerAngles;
									euler.y = 180;
									bullet_clone.transform.eulerAngles = euler;
								}
								Destroy(bullet_clone, 4f);
							}
						}

						if (delay < 0 && !hide)
						{
							anim.SetTrigger("hide");
							if (SoundManager.instance.audioSound)
							{
								AudioSource.PlayClipAtPoint(teleportingSound, GameManager.instance.mainCamPosition, 1f);
							}
							// Hidden for showTime plus the 0.8 s wait in show, 2 s in all, with
							// the collider off so no hits land meanwhile.
							Invoke("show", showTime);
							gameObject.GetComponent<Collider2D>().enabled = false;
							hide = true;
							delay = 3;
						}
					}
				}
			}
		}
		else
		{
			
			// A multi-key door is looked up by tag and its key count raised; otherwise an assigned
			// door is opened and its box collider turned off.
			if (multiKey)
			{
				door = GameObject.FindGameObjectWithTag("MultiKeyDoor");
				door.GetComponent<multiKeyDoor>().keysCount += 1;
			}
			else if(door)
			{
				Animator doorAnim = door.GetComponent<Animator>();
				doorAnim.SetTrigger("open");
				door.GetComponent<BoxCollider2D>().enabled = false;
			}

			if (SoundManager.instance.audioSound)
			{
				AudioSource.PlayClipAtPoint(death, GameManager.instance.mainCamPosition, 0.6f);
				AudioSource.PlayClipAtPoint(deathVoice, GameManager.instance.mainCamPosition, 1f);
			}
			Instantiate(deathParticle, transform.position, Quaternion.identity);
			GameObject killPoint = Instantiate(points, transform.position, Quaternion.identity);
			killPoint.GetComponent<killPoints>().points = this.killPoints;
			Player.GetComponent<OruController>().killedEnemies++;
			Player.GetComponent<OruController>().killingPoints += this.killPoints;
			// Applause follows two deaths in three and, unlike the death sounds, is not gated by
			// the audio setting.
			if (Random.Range(0, 3) != 0)
			{
				GameManager.instance.PlayApplauseSound();
			}
			Destroy(gameObject);
			// Disabled until the frame's end destroys it, so no later physics step repeats the death.
			enabled = false;
		}
	}

	void show()
	{
		pos = transform.position;
		range = -range;
		pos.x += range;
		transform.position = pos;

		// Only a living enemy schedules attack, which restores the collider and restarts the
		// cycle.
		if (health > 0)
		{
			Invoke("attack", 0.8f);
		}
	}

	void attack()
	{
		anim.SetTrigger("attack");
		hide = false;
		GetComponent<Collider2D>().enabled = true;
		delay = 3;
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		// The Laser tag is checked first and deals 17.5; other layer 13 hits count only with
		// shooterValue 0, so the enemy's own bullets, set to 1, do no harm.
		if (other.gameObject.tag == "Laser")
		{
			Debug.Log("Hit by Laser--------");
			health -= 17.5f;
			GameObject hitSparkle = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(hitSparkle, 1f);
			hit = true;
		}
		else if (other.gameObject.layer == 13 && other.GetComponent<PowerController>().shooterValue == 0)
		{
			GameObject hitSparkle = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(hitSparkle, 1f);
			hit = true;
			// powerSeq 1, 2 and 3 deal 9, 15 and 25; any other value sets health to -1, a kill on
			// the next step.
			switch (other.gameObject.GetComponent<PowerController>().powerSeq)
			{
			case 1:
				health -= 9f;
				break;
			case 2:
				health -= 15f;
				break;
			case 3:
				health -= 25f;
				break;
			default:
				health = -1f;
				break;
			}
		}
		else if (other.gameObject.layer == 17)
		{
			health = -1f;
			GameObject hitSparkle = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(hitSparkle, 1f);
			hit = true;
		}
		else if (other.gameObject.layer == 18)
		{
			health -= 25f;
			GameObject hitSparkle = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(hitSparkle, 1f);
			hit = true;
		}

	}

}
