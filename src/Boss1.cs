/*
 * Drives a boss along a fixed sine path around its start point and mirrors its health into a
 * slider. When the player is close it throws bugs. Trigger hits lower health and start a
 * flash-and-squash effect. At zero health it rewards the player, drops a key, tells setCameraView
 * the enemy is gone and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Boss1 : MonoBehaviour {

	private float y0;
	private float x0;
	private OruController player;
	private float amplitude = 0.1f;
	/// <summary>
	/// The horizontal swing is x0 ± 5.4 at 1.5 rad/s; the vertical bob is y0 ± 0.1 at 5 rad/s.
	/// </summary>
	private float range = 5.4f;
	private float speed = 5.0f;
	private float movSpeed = 1.5f;

	public GameObject bug;
	public GameObject deathParticle;
	public GameObject hitEffect;
	public GameObject key;

	public float coolDown = 4f;
	public float force = 12f;
	public float health = 100f;
	private float flashCounter = 0.2f;
	private int killPoints = 200;

	public bool hit;
	public Material hitMaterial;
	public Material defaultMaterial;
	private SpriteRenderer EnemySprite;

	private Rigidbody2D Rb;

	public Slider enemyHealthBar;

	public GameObject points;

	public float amplitude1 = 0.2f;
	public float blinkSpeed = 40f;

	public AudioClip deathBurst;
	public AudioClip deathVoice;

	private float x01;
	private float y01;

	private void Start () {

		y0 = transform.position.y;
		x0 = transform.position.x;
		player = FindObjectOfType<OruController> ();
		EnemySprite = GetComponent<SpriteRenderer> ();
		Rb = GetComponent<Rigidbody2D> ();
		enemyHealthBar.value = 100.0f;

		x01 = transform.localScale.x;
		y01 = transform.localScale.y;
	}

	private void FixedUpdate () {
		enemyHealthBar.value = health;
		if (health > 0) {
			// Position is set directly every step, so forces on the Rigidbody2D do not move the
			// boss.
			transform.position = new Vector2 (x0 + (range * Mathf.Sin (movSpeed * Time.time)), y0 + (amplitude * Mathf.Sin (speed * Time.time)));
		
			// The cooldown keeps running during flashes and while the player is away, so a throw
			// can fire as soon as the player comes near.
			coolDown -= Time.deltaTime;

			if (hit) {
				enemyHealthBar.enabled = false;
				if (flashCounter > 0) {
					flashCounter -= Time.deltaTime;
					EnemySprite.material = hitMaterial;

					transform.localScale = new Vector2 (x01 - amplitude1 * Mathf.Sin (blinkSpeed * Time.time), y01 + amplitude1 * Mathf.Sin (blinkSpeed * Time.time));

				}
				else {
					hit = false;
					// This reset is 0.1, so every flash after the first lasts 0.1 s rather than
					// the initial 0.2 s.
					flashCounter = 0.1f;
					EnemySprite.material = defaultMaterial;
					transform.localScale = new Vector2 (x01, y01);
				}
				
			}
			else {

				if(Mathf.Abs(transform.position.x - player.transform.position.x) < 7f) {
					if (Mathf.Abs (transform.position.y - player.transform.position.y) < 7f) {
						// A negative difference means the player is to the right, so x scale -1
						// mirrors the sprite toward them.
						if (transform.position.x - player.transform.position.x < 0)
							transform.localScale = new Vector3 (-1, 1, 1);
						else if (transform.position.x - player.transform.position.x > 0)
							transform.localScale = new Vector3 (1, 1, 1);

						if (coolDown < 0) {
							// A throw needs the player within 2 units horizontally, not just
							// inside the 7-unit box.
							if(Mathf.Abs(transform.position.x - player.transform.position.x) < 2f) {
								coolDown = 4f;
								// Each thrown bug is added to the current scene's enemy total. The
								// total sits at the build index minus 2, so build index 3 uses
								// element 1.
								GameManager.instance.TotalEnemies[SceneManager.GetActiveScene().buildIndex - 2]++;
								GameObject bugClone = Instantiate (bug, (Vector2)transform.position, Quaternion.identity);
								// The impulse always pushes right, whichever way the boss faces.
								bugClone.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * force, ForceMode2D.Impulse);	
							}
						}
					}
				}
			}
			
		} else {
			player.killedEnemies++;
			player.killingPoints += this.killPoints;

			GameObject pointsClone = Instantiate (points, transform.position, Quaternion.identity);
			pointsClone.GetComponent<killPoints> ().points = this.killPoints;

			enemyHealthBar.enabled = false;
			Instantiate (deathParticle, transform.position, transform.rotation);
			Instantiate (key, transform.position, transform.rotation);

			FindObjectOfType<setCameraView> ().enemyAlive = false;

			if (SoundManager.instance.audioSound) {
				AudioSource.PlayClipAtPoint(deathBurst, GameManager.instance.mainCamPosition, 0.8f);
				AudioSource.PlayClipAtPoint (deathVoice, GameManager.instance.mainCamPosition, 1.0f);
				GameManager.instance.PlayApplauseSound();
			}

			Destroy (gameObject);
			// Disabled until the frame's end destroys it, so no later physics step repeats the death.
			enabled = false;
		}
		
	}

	private void OnTriggerEnter2D (Collider2D other) {

		// Lasers are checked before layers and deal 6, so a full 100 health takes 17 laser hits.
		if (other.gameObject.GetComponent<laser> ()) {
			hit = true;
			health -= 6f;
			GameObject hitClone = Instantiate (hitEffect, transform.position, Quaternion.identity);
			Destroy (hitClone, 1.0f);
		}
		else if (other.gameObject.layer == 13 && other.GetComponent<PowerController> ().shooterValue == 0) {
			GameObject hitClone = Instantiate (hitEffect, transform.position, Quaternion.identity);
			Destroy (hitClone, 1.0f);
				// powerSeq 1, 2 and 3 deal 3, 4.5 and 6. Other values deal nothing but still
				// trigger the flash.
				switch (other.gameObject.GetComponent<PowerController> ().powerSeq) {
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

				hit = true;
			
		} else if (other.gameObject.layer == 17) {
			hit = true;
			// Health is assigned, not reduced, so this hit always kills.
			health = -6f;
			GameObject hitClone = Instantiate (hitEffect, transform.position, Quaternion.identity);
			Destroy (hitClone, 1.0f);
		} else if (other.gameObject.layer == 18) {
			hit = true;
			GameObject hitClone = Instantiate (hitEffect, transform.position, Quaternion.identity);
			Destroy (hitClone, 1.0f);
			health -= 7.5f;


		}
	}
}
