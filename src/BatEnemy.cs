/*
 * Runs a flying enemy. While a player is assigned and its health is above zero, it turns to face
 * the player. Within 7 units on both axes it can chase the player and fire projectiles, and it
 * bobs vertically after a dodge. OnTriggerEnter2D sets `hit` and lowers `health`. FixedUpdate then
 * plays a 0.2 s flash-and-squash effect, or runs the death rewards once health is no longer
 * positive. A child bulletDetector writes `dodge` and `y0`.
 */
using UnityEngine;

public class BatEnemy : MonoBehaviour {

	public bool hit;
	/// <summary>
	/// Seconds left before a shooter fires again. It counts down only while the player is in range
	/// and is reset to 2 after each shot.
	/// </summary>
	public float coolDown = 1.0f;

	public GameObject deathParticle;
	public GameObject hitEffect;

	private float speed = 7.0f;

	public GameObject Player;

	public GameObject[] foods;

	public GameObject coin;

	/// <summary>
	/// How long a dodge bob lasts once triggered; reset to 0.25 s after each dodge.
	/// </summary>
	private float delay = 0.25f;

	public float health = 100.0f;
	/// <summary>
	/// Reward given to the player on death; Start raises it to 120 for shooters.
	/// </summary>
	private int killPoints = 80;
	private float flashCounter = 0.2f;

	public AudioClip death;
	public AudioClip deathVoice;

	public bool shooter;
	public AudioClip shootSound;

	public GameObject power;

	public bool follow;

	public bool dodge;
	private bool dodgingOn;

	public int dir;
	public float y0;

	public bool canDodge;

	private float Ystart;
	public float amplitude = 0.2f;
	public float blinkSpeed = 40f;

	/// <summary>
	/// Negative speeds point the chase velocity toward the player, because the direction vector
	/// runs from the player to this enemy.
	/// </summary>
	private float movSpeed = -1.3f;
	private float slowSpeed = -2.0f;

	/// <summary>
	/// Set to false when an enabled movingPlatform is on the same object. The speed then stays at
	/// -1.3 and never switches to the slower value.
	/// </summary>
	private bool maintainDistance = true;

	private float slowSpeedTimeDelay;

	private bool toggleSpeed;

	public GameObject points;

	public Material hitMaterial;
	public Material defaultMaterial;
	private SpriteRenderer EnemySprite;

	public GameObject door;
	public bool multiKey;


	private Rigidbody2D Rb;

	private Vector3 currRot;
	private float x01;
	private float y01;
	private float HDiff;
	private float verticalDiff;
	private float horizontalDiff;

	private void Start () {

		Ystart = transform.position.y;

		EnemySprite = GetComponent<SpriteRenderer> ();

		// Both checks are needed, because GetComponent returns null when there is no
		// movingPlatform on the object.
		if (gameObject.GetComponent<movingPlatform> () && gameObject.GetComponent<movingPlatform> ().enabled)
			maintainDistance = false;

		slowSpeedTimeDelay = 2.0f;

		if (shooter)
			killPoints = 120;

		// Base scale, restored after each squash effect.
		x01 = transform.localScale.x;
		y01 = transform.localScale.y;

		Rb = GetComponent<Rigidbody2D> ();
		// The rotation is kept so that facing changes touch only the y angle.
		currRot = transform.eulerAngles;
		
	}

	private void FixedUpdate () {

		if (Player) {
			if (health > 0) {
				if (!hit) {
					if (maintainDistance) {
						// Every 1 to 2 s (random float) the chase speed flips between -1.3 and
						// -2.0, so the bat's approach surges and eases.
						slowSpeedTimeDelay -= Time.deltaTime;
						if (slowSpeedTimeDelay < 0) {
							toggleSpeed = !toggleSpeed;
							slowSpeedTimeDelay = Random.Range(1f, 2f);
						}

						if (toggleSpeed)
							movSpeed = -1.3f;
						else
							movSpeed = slowSpeed;
					}

					HDiff = transform.position.x - Player.transform.position.x;
					// A positive difference means the player is to the left. A 180-degree y
					// rotation mirrors the sprite to face that way.
					if(HDiff > 0)
						currRot.y = 180;
					else
						currRot.y = 0;
					transform.eulerAngles = currRot;

					verticalDiff = Mathf.Abs (Player.transform.position.y - transform.position.y);
					horizontalDiff = Mathf.Abs (HDiff);

					// Square 7-unit range test, combined with a check that the player is still
					// alive; outside it the bat stops.
					if (horizontalDiff < 7f && verticalDiff < 7f && Player.GetComponent<OruController> ().health > 0) {
						
						// This local `dir` hides the int field of the same name and points away
						// from the player.
						Vector2 dir = transform.position - Player.transform.position;
						dir.Normalize ();

						if (shooter) {
							coolDown -= Time.deltaTime;
							if (coolDown < 0) {
								coolDown = 2.0f;
								GameObject powerClone = Instantiate (power, (Vector2)transform.position, Quaternion.identity);
								// Marking the shot with shooterValue 1 makes bulletDetector and
								// the damage code below ignore it. Multiplying by -3.5 sends it
								// toward the player at 3.5 units/s.
								powerClone.GetComponent<PowerController>().shooterValue = 1;
								powerClone.GetComponent<Rigidbody2D> ().velocity = dir * -3.5f;
								Destroy (powerClone, 2);

								if (SoundManager.instance.audioSound)
									AudioSource.PlayClipAtPoint (shootSound, GameManager.instance.mainCamPosition, 1f);
							}
						}

						if (follow)
							Rb.velocity = dir * movSpeed;

					} else
						Rb.velocity = Vector2.zero;


					// The bob replaces physics motion for 0.25 s: y = y0 + 1.6·sin(7·time). It
					// runs whether or not the player is in range.
					if (dodge && canDodge) {
						delay -= Time.deltaTime;
						if (delay < 0) {
							dodge = false;
							delay = 0.25f;
						}
						transform.position = new Vector2 (transform.position.x, y0 + (1.6f * Mathf.Sin (speed * Time.time)));
					}

				} else {
					// For 0.2 s the hit material is shown, and x and y scale swing in opposite
					// directions by 0.2 at 40 rad/s, giving a squash.
					if(flashCounter > 0) {
						flashCounter -= Time.deltaTime;
						EnemySprite.material = hitMaterial;

						transform.localScale = new Vector2 (x01 - amplitude * Mathf.Sin (blinkSpeed * Time.time), y01 + amplitude * Mathf.Sin (blinkSpeed * Time.time));
				
					} else {
						hit = false;
						flashCounter = 0.2f;
						EnemySprite.material = defaultMaterial;
						transform.localScale = new Vector2 (x01, y01);
					}
					
				}
				
			} else {
				// The death branch runs once: the behaviour is disabled until the destroy at the
				// frame's end.
				if (multiKey)
					door.GetComponent<multiKeyDoor> ().keysCount++;
				else {
					if (door) {
						Animator openAnim = door.GetComponent<Animator> ();
						openAnim.SetTrigger ("open");
						door.GetComponent<BoxCollider2D> ().enabled = false;
					}
				}

				GameObject pointsClone = Instantiate (points, transform.position, Quaternion.identity);
				pointsClone.GetComponent<killPoints> ().points = this.killPoints;

				Instantiate (deathParticle, transform.position, transform.rotation);

					if (SoundManager.instance.audioSound) {
						AudioSource.PlayClipAtPoint (death, GameManager.instance.mainCamPosition, 0.8f);
						AudioSource.PlayClipAtPoint (deathVoice, GameManager.instance.mainCamPosition, 1.0f);
					}

					// The int Range excludes its max, so the roll is 0 or 1. A player below 40
					// health who rolls 0 gets one of foods[0..4], so the array needs five entries.
					// For example, health 30 with a roll of 1 gives a coin.
					int foodCoinVar = Random.Range(0, 2);
					if (Player.GetComponent<OruController> ().health < 40 && foodCoinVar == 0) {
						int randomFood = Random.Range (0, 5);
						Instantiate (foods [randomFood], transform.position, transform.rotation);
					} else
						Instantiate (coin, transform.position, transform.rotation);

				Player.GetComponent<OruController> ().killedEnemies++;
				Player.GetComponent<OruController>().killingPoints += this.killPoints;
					
				// The roll is 0 to 2, so two of every three shooter deaths play applause.
				if(Random.Range(0, 3) != 0 && shooter)
					GameManager.instance.PlayApplauseSound();

				
				Destroy (gameObject);
				enabled = false;
			}
		}
	}

	/// <summary>
	/// Damage rules by layer. A laser takes 52 from a shooter: 100 becomes 48, so two lasers kill.
	/// A non-shooter is set to -1 first, so one laser kills it.
	/// </summary>
	private void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.layer == 13) {
			if (other.gameObject.GetComponent<laser> ()) {
				hit = true;
				GameObject hitClone = Instantiate (hitEffect, transform.position, Quaternion.identity);
				Destroy (hitClone, 1.0f);

				if (!shooter)
					health = -1;
				
				health -= 52f;
			} else {
				// Only player shots (shooterValue 0) count; enemy shots pass through.
				if (other.gameObject.GetComponent<PowerController> ().shooterValue == 0) {
					hit = true;

					GameObject hitClone = Instantiate (hitEffect, transform.position, Quaternion.identity);
					Destroy (hitClone, 1.0f);

					if (shooter) {
						// For shooters, powerSeq 1, 2 and 3 deal 15, 25 and 40, and any other
						// value kills. For non-shooters, powerSeq 1 deals 40 and anything else
						// kills.
						switch (other.gameObject.GetComponent<PowerController> ().powerSeq) {
						case 1:
							health -= 15f;
							break;
						case 2:
							health -= 25f;
							break;
						case 3:
							health -= 40f;
							break;
						default:
							health = -1;
							break;
						}
					}
					else {
						if(other.gameObject.GetComponent<PowerController> ().powerSeq == 1)
							health -= 40f;
						else
							health = -1;
					}
				}
			}
		} else if (other.gameObject.layer == 17) {
				// Layer 17 kills outright without setting `hit`, so no flash plays.
				health = -1;
				GameObject hitClone = Instantiate (hitEffect, transform.position, Quaternion.identity);
				Destroy (hitClone, 1.0f);
			
		} else if (other.gameObject.layer == 18) {
			GameObject hitClone = Instantiate (hitEffect, transform.position, Quaternion.identity);
			Destroy (hitClone, 1.0f);

			// Layer 18 deals 15 to a shooter and kills a non-shooter outright.
			if (shooter) {
				hit = true;
				health -= 15f;
			}
			else
				health = -1;
		}
	}


}
