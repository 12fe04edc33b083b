/*
 * Drives a walking enemy each physics step. It patrols by linecasting for ground and walls,
 * turning at ledges and walls or jumping a gap when the player is close ahead, and it stops to
 * chase with a looping eating sound once the player is within half a unit. Hits lower health and
 * start a short squash-and-flash. Once health is no longer positive, the next step spawns effects,
 * points and a drop, credits the player and destroys the enemy.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
	public AudioClip death;
	public AudioClip enemyEatSound;
	
	public AudioClip blastSound;
	public GameObject deathParticle;
	public GameObject hitEffect;
	public GameObject coin;
	public GameObject points;	
	public GameObject[] foods;
	public int killPoints = 50;
	/// <summary>
	/// The patrol step multiplies this by transform.right.x, so the negative sign makes the enemy
	/// walk opposite its right vector.
	/// </summary>
	float speed = -2.3f;
	float slowSpeed = -2.6f;
	
	GameObject Player;
	Rigidbody2D Rb;
	/// <summary>
	/// Set when a ledge jump starts and cleared only when the ground check succeeds again, so one
	/// jump is taken per gap and a failed ground check in mid-air does not turn the enemy round.
	/// </summary>
	bool jumpToNext;

	public float health;
	float myWidth;
	public bool hit ;
	public Material hitMaterial;
	public Material defaultMaterial;
	private SpriteRenderer EnemySprite;
	public LayerMask groundCheckLayerMask;
	public LayerMask wallCheckLayerMask;
	bool toggleSpeed;
	float slowSpeedTimeDelay, flashCounter = 0.2f;
	float x0;
	float y0;
	
	public float amplitude = 0.2f;
	public float blinkSpeed = 40;
	
	AudioSource audioSource;
	void Start ()
	{
	   audioSource = gameObject.AddComponent<AudioSource>();
	   audioSource.clip = enemyEatSound;
	   audioSource.loop = true;
	   audioSource.volume = 1;
	   // Starting the loop and pausing it at once lets the chase step resume it with UnPause
	   // without restarting the clip.
	   audioSource.Play();
	   audioSource.Pause();
	   Rb = GetComponent<Rigidbody2D>();
		Player = GameObject.FindGameObjectWithTag("Player");
		EnemySprite= GetComponent<SpriteRenderer>();
		myWidth = GetComponent<SpriteRenderer>().bounds.extents.x;
	   health = 100;
	   slowSpeedTimeDelay = 2f;
	   x0 = transform.localScale.x;
	   y0 = transform.localScale.y;

	}
	
	void FixedUpdate ()
	{
	if (health > 0)
	{
		if (hit)
		{
			// The hit branch replaces movement, so for 0.2 seconds the enemy only wobbles, x
			// shrinking as y grows.
			if (flashCounter>0)
			{
		     flashCounter-=Time.deltaTime;
		     EnemySprite.material = hitMaterial;
			 transform.localScale = new Vector2 (x0 - amplitude * Mathf.Sin(blinkSpeed * Time.time), y0 + amplitude * Mathf.Sin(blinkSpeed * Time.time));
		    }
			else
			{
				hit = false;
				 flashCounter=0.2f;
				 EnemySprite.material = defaultMaterial;
				  transform.localScale = new Vector2 (x0, y0);
				
			}
			
		}
		else
		{
				
			
		slowSpeedTimeDelay-= Time.deltaTime;
		if (slowSpeedTimeDelay < 0)
		{
			toggleSpeed = !toggleSpeed;
			slowSpeedTimeDelay = Random.Range( 1.0f, 2.0f);
		}
		
		if (toggleSpeed)
		{
		  speed = -2.3f;
		}
		else
		{
		 speed = slowSpeed;
		}
		float yDiff = Mathf.Abs( Player.transform.position.y - transform.position.y);
		float xDiff = Player.transform.position.x - transform.position.x;


		

		// cast a line from the front-bottom of the character at a tiny step down the Y axis
		// check if that line hits the ground
		
		Vector2 lineCastPos = toVector2(transform.position) - toVector2(transform.right) * myWidth/2;
		// Both casts start a quarter of the sprite's width ahead of its centre; the ground check
		// reaches 0.5 units down and the wall check 0.08 units further ahead.
		bool isGrounded = Physics2D.Linecast(lineCastPos,
							lineCastPos + Vector2.down * 0.5f,
							groundCheckLayerMask);
		bool hitWall = Physics2D.Linecast(lineCastPos,
							lineCastPos - toVector2(transform.right) * 0.08f,
							wallCheckLayerMask);
		
		
		if ((isGrounded == false)|| (hitWall == true))
		{
			if (hitWall)
			{
			 Vector3 rot = transform.eulerAngles;
			 rot.y += 180;
			 transform.eulerAngles = rot;
			}
			else if ((Rb.velocity.x < 0f) && (xDiff < 0f) && (xDiff > -4f)&& (yDiff < 1.2f) && (jumpToNext == false))
			{
				// A ledge while walking toward a player within 4 units ahead and 1.2 vertically
				// gives an upward impulse of 9 instead of a turn; moving left with the player 3
				// units left and level, xDiff is -3 and the enemy jumps.
				jumpToNext = true;
				Rb.AddForce(Vector2.up * 9f,ForceMode2D.Impulse);
			}
			else if ((Rb.velocity.x > 0f) && (xDiff > 0f) && (xDiff < 4f)&&  (yDiff < 1.2f) && (jumpToNext == false))
			{
				jumpToNext = true;
				Rb.AddForce(Vector2.up * 9f, ForceMode2D.Impulse);
			}
			else
			{
				if (jumpToNext == false)
				{
					Vector3 rot = transform.eulerAngles;
					rot.y += 180;
					transform.eulerAngles = rot;
				}
			}



		}
		else if ((isGrounded) && (hitWall == false))
		{
			// Back on ground the facing follows actual velocity: rightward motion uses y rotation
			// 180, which points transform.right left so the casts stay in front.
			jumpToNext = false;
			Vector3 rot = transform.eulerAngles;
			if (Rb.velocity.x > 0)
			{
				rot.y = 180;
			}
			else
			{
				 rot.y = 0;
			}
			transform.eulerAngles = rot;
		}
		
		
		
		// Near a living player the enemy stops patrolling; while grounded its x velocity becomes
		// the x gap, so it slows as it closes in.
		if ((Mathf.Abs(xDiff) < 0.5) && (yDiff < 0.5) &&(Player.GetComponent<OruController>().health > 0))
		{
		if (SoundManager.instance.audioSound && Time.timeScale!= 0)
		 {
			audioSource.UnPause();
	        
		 }
		 else
		 {
		    audioSource.Pause();
		 }
		
        if (isGrounded)
			{
				Rb.velocity = new Vector2(Player.transform.position.x - transform.position.x, Rb.velocity.y);
			}
		}
		else
		{
		    audioSource.Pause();
			Vector2 movement = Rb.velocity;
			movement.x = transform.right.x * speed;
			Rb.velocity = movement;
		}
	  }

	}
	else
    {
		// Reached on the first physics step after health drops to zero or below; disabling the
		// behaviour until the destroy at the frame's end ensures the rewards spawn once.
		GameObject particle = Instantiate(deathParticle, transform.position,transform.rotation);
		Destroy(particle,1);
			
			GameObject pts = Instantiate(points, transform.position,Quaternion.identity);
			pts.GetComponent<killPoints>().points= killPoints;
			
			if (SoundManager.instance.audioSound)
			{
			AudioSource.PlayClipAtPoint(blastSound, GameManager.instance.mainCamPosition,0.8f);
			AudioSource.PlayClipAtPoint(death, GameManager.instance.mainCamPosition,1);
			}
			
			
			Player.GetComponent<OruController>().killedEnemies++;
			Player.GetComponent<OruController>().killingPoints+= killPoints;
			int rand = Random.Range(0, 2);
			// Integer Random.Range excludes the upper bound, so a player under 40 health gets food
			// half the time, picked from the first five foods; otherwise a coin drops.
			if (Player.GetComponent<OruController>().health < 40 && rand == 0)
			{
			int foodTypeRand = Random.Range(0,5);
			Instantiate(foods[foodTypeRand],transform.position,transform.rotation);
			}
			else
			{
			Instantiate(coin,transform.position,transform.rotation);
			}
			Destroy(this.gameObject);
			enabled = false;

		}
	}
		
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.layer == 13) //collision with player's power
		{
			if (other.gameObject.GetComponent<laser>())
			{
				hit = true;
				health = -1;
				GameObject hitFx = Instantiate(hitEffect, transform.position, Quaternion.identity);
				Destroy(hitFx,1);
			}

			else if (other.gameObject.GetComponent<PowerController>().shooterValue == 0)
			{
				// EnemyShooter marks its shots 1, so they fall through here. A stage 1 shot
				// removes 25 of the 100 health, needing four hits; any other stage kills at once.
				hit = true;
				GameObject hitFx = Instantiate(hitEffect, transform.position, Quaternion.identity);
				Destroy(hitFx,1);
				if (other.gameObject.GetComponent<PowerController>().powerSeq == 1)
				{
					health -= 25;
				}
				else
				{
				health = -1;
				}
				
			}
			else if (other.gameObject.GetComponent<laser>())
			{
				hit = true;
				health = -1;
			}

		}
		
		else if (other.gameObject.layer == 17 || other.gameObject.layer == 18) // Light Ray or Water Ray
		{
			health = -1;
			GameObject hitFx = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(hitFx,1);
		}

	}
public static Vector2 toVector2(Vector3 vec3) {
    return new Vector2(vec3.x, vec3.y);
}
}
