/*
 * Drives a ground enemy that walks toward a player standing near its height, turns at ledges and
 * walls, strikes with knockback at close range, and takes damage from triggers until it dies.
 * FixedUpdate runs the hit flash, steering, attack and run animation while health is above zero,
 * and the death rewards once it is not. OnTriggerEnter2D only lowers health and sets hit, so
 * damage shows on the next physics step. The turn lock set during steering is cleared by
 * SetTurnFalse through Invoke.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class PigEnemy : MonoBehaviour{

	public float speed = 4f;
	public float range = 8f;

	public GameObject Player;
	public GameObject points;
	public GameObject door;
	public GameObject deathParticle;
	public GameObject hitEffect;
	public AudioClip deathBurst;
	public AudioClip deathVoice;
	public AudioClip attackSound;
	
	public LayerMask groundCheckLayerMask;
	public LayerMask wallCheckLayerMask;

	private Rigidbody2D Rb;
	private Animator anim;

	private float startPos;
	private float myWidth;
	
	/// <summary>
	/// Set by OnTriggerEnter2D; FixedUpdate runs a 0.1 s flash from it and then clears it.
	/// </summary>
	public bool hit;
	private float flashCounter = 0.1f;
	public Material hitMaterial;
	public Material defaultMaterial;
	private SpriteRenderer EnemySprite;
	public float health = 100f;
	private int killPoints = 150;
	private Transform attackPos;
	public bool multiKey;
	private bool turned;
	/// <summary>
	/// Peak of the hit wobble: x shrinks while y grows by amplitude times a sine of blinkSpeed
	/// times game time, so with 0.005 each axis moves at most 0.005 from its base.
	/// </summary>
	public float amplitude = 0.005f;
    public float blinkSpeed = 40f;
	/// <summary>
	/// Base scale taken in Start and restored when the flash ends.
	/// </summary>
	private float x01;
	private float y01;

	void Start(){
		Rb = GetComponent<Rigidbody2D>();
		anim = GetComponent<Animator>();
		startPos = transform.position.x;
		myWidth = GetComponent<SpriteRenderer>().bounds.extents.x;
		EnemySprite = GetComponent<SpriteRenderer>();
		// The attack point is the first child; its x against the player's x decides striking and
		// turning.
		attackPos = transform.GetChild(0);
		x01 = transform.localScale.x;
		y01 = transform.localScale.y;
	}

	void FixedUpdate(){

		// All death work runs in the else branch on the first physics step after health drops to
		// zero or below, then the behaviour is disabled until the destroy at the frame's end, so it
		// happens once.
		if(health > 0){
			if(hit){
				if(flashCounter > 0){
					flashCounter -= Time.deltaTime;
					EnemySprite.material = hitMaterial;
					transform.localScale = new Vector2 (x01 - (amplitude * Mathf.Sin(blinkSpeed * Time.time)), y01 + (amplitude * Mathf.Sin(blinkSpeed * Time.time)));
				}else{
					transform.localScale = new Vector2(x01, y01);
					hit = false;
					flashCounter = 0.1f;
					EnemySprite.material = defaultMaterial;
				}
			}


			int moveDirection = 1;
			// Probe point sits just ahead of the body along -transform.right, the way it faces; the
			// ground and wall linecasts start here.
			Vector2 front = transform.position - transform.right*(myWidth/2-0.5f);
			float verticalDistance = Mathf.Abs(Player.transform.position.y - transform.position.y);
			// Positive when the player is left of the attack point, negative when right.
			float attackDistance = attackPos.position.x - Player.transform.position.x;
			// Ground is probed 1.5 units straight down and walls 0.8 units ahead, both from the
			// probe point.
			RaycastHit2D groundCheckCast = Physics2D.Linecast(front, front+Vector2.down*1.5f, groundCheckLayerMask);
			RaycastHit2D wallCheckCast = Physics2D.Linecast(front, front-toVector2(transform.right)*0.8f, wallCheckLayerMask);
			// Velocity is only set while the player is alive and within 2 units vertically;
			// otherwise this script leaves it unchanged.
			if(verticalDistance < 2 && Player.GetComponent<OruController>().health > 0){
				Vector3 turn = transform.eulerAngles;
				if(Mathf.Abs(attackDistance) < 2 && verticalDistance < 0.5f){
					// Within 0.8 units horizontally and 0.5 vertically the pig strikes: the player
					// is flung 30 sideways in the sign of the pig's own x velocity (zero or
					// leftward gives -1) and 12 up, and loses 10 health.
					if(Mathf.Abs(attackDistance) < 0.8f){
						if(Rb.velocity.x > 0){
							moveDirection = 1;
						}else{
							moveDirection = -1;
						}
						Player.GetComponent<Rigidbody2D>().velocity = new Vector2(30f * moveDirection, 12f);
						Player.GetComponent<OruController>().health -= 10f;
						Player.GetComponent<OruController>().flashActive = true;
						anim.SetTrigger("attack");
						if(SoundManager.instance.audioSound){
							AudioSource.PlayClipAtPoint(attackSound, GameManager.instance.mainCamPosition, 1f);
						}
						Rb.velocity = Vector2.zero;
						
					}
					/* this check if taking damage because turning */
					if(!turned){
						if(attackDistance < -0.5f){
							turn.y = 180f;
						}else if(attackDistance > 0f){
							turn.y = 0f;
						}

						transform.eulerAngles = turn;
						turned = true;
						Invoke("SetTurnFalse", 0.5f);
					}
					
				}else if(!groundCheckCast || wallCheckCast){
					turn.y += 180f;
					transform.eulerAngles = turn;	
				}

				Vector2 targetVel = Rb.velocity;
				// transform.right.x is +1 or -1 after a y flip; the pig faces -transform.right, as
				// its probes and attack point do, so this sets the patrol speed in the facing
				// direction.
				targetVel.x = -transform.right.x * speed;
				Rb.velocity = targetVel;

				
			}


			// Any nonzero horizontal speed plays the run animation.
			if(Mathf.Abs(Rb.velocity.x) > 0){
				anim.SetBool("run", true);
			}else{
				anim.SetBool("run", false);
			}
			
			

		}else{
			// Death either adds one key to a multi-key door or, for a single door, plays its open
			// trigger and disables its collider so it can be passed.
			if(multiKey){
				door.GetComponent<multiKeyDoor>().keysCount += 1;
			}else{
				if(door){
					Animator doorAnim = door.GetComponent<Animator>();
					doorAnim.SetTrigger("open");
					door.GetComponent<BoxCollider2D>().enabled = false;
				}
			}

			GameObject particle = Instantiate(deathParticle, transform.position, transform.rotation);
			Destroy(particle, 1f);

			GameObject Epoint = Instantiate(points, transform.position , Quaternion.identity);
			Epoint.GetComponent<killPoints>().points = killPoints;

			Player.GetComponent<OruController>().killedEnemies++;
			Player.GetComponent<OruController>().killingPoints += killPoints;
			
			if(SoundManager.instance.audioSound){
				AudioSource.PlayClipAtPoint(deathBurst, GameManager.instance.mainCamPosition, 0.8f);
				AudioSource.PlayClipAtPoint(deathVoice, GameManager.instance.mainCamPosition, 1f);
				
			}
			// Range(0,3) on ints returns 0, 1 or 2, so applause plays on two deaths in three.
			if(UnityEngine.Random.Range(0,3) != 0){
				GameManager.instance.PlayApplauseSound();
			}

			Destroy(gameObject);
			enabled = false;
		}

	}

	void OnTriggerEnter2D(Collider2D other){
		
		if(other.gameObject.GetComponent<laser>()){
			hit = true;
			// At 17.5 per laser hit, the default 100 health lasts six hits (five leave 12.5).
			health -= 17.5f;
			GameObject hitDamage = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(hitDamage, 1f);
		}else if(other.gameObject.layer == 13 && other.GetComponent<PowerController>().shooterValue == 0){
			hit = true;
			GameObject hitDamage = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(hitDamage, 1f);
			if(other.gameObject.GetComponent<PowerController>().powerSeq == 1){
				health -= 2.5f;
			}else if(other.gameObject.GetComponent<PowerController>().powerSeq == 2){
				health -= 7.5f;
			}else if(other.gameObject.GetComponent<PowerController>().powerSeq == 3){
				health -= 15f;
			}else{
				health = -1f;
			}
		}else if(other.gameObject.layer == 17){	
			// Layer 17 kills outright without starting the hit flash.
			health = -1f;
			GameObject hitDamage = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(hitDamage, 1f);
		}else if(other.gameObject.layer == 18){	
			// Layer 18 costs a flat 15 and starts the flash.
			hit = true;
			GameObject hitDamage = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(hitDamage, 1f);
			health -= 15f;
		}

	}
	private void SetTurnFalse(){
		turned = false;
	}

	/*since we need to convert every time then why not implement and make it easy*/
	public static Vector2 toVector2(Vector3 vec3){

		// Drops z so a Vector3 direction can be combined with Vector2 positions, as the wall probe
		// does.
		return new Vector2(vec3.x, vec3.y);
	}

	
}
