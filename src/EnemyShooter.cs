/*
 * Runs a stationary enemy that turns toward and fires at the player whenever the player is within
 * 7 units horizontally and 0.7 vertically. Its cooldown keeps ticking while the player is out of
 * range. Player shots, lasers and rays subtract health by type and trigger a brief
 * squash-and-flash that does not stop shooting. Once health is no longer positive, the next step
 * opens an optional door, spawns effects and points, credits the player and destroys the enemy.
 */
using UnityEngine;

public class EnemyShooter : MonoBehaviour {

	float speed;
	Rigidbody2D Rb;
	OruController player;
	public AudioClip shootSound;
	public AudioClip death;
	public AudioClip deathVoice;
	public LayerMask groundCheckLayerMask;
	public float health = 100;
	public GameObject power;
	public GameObject coin; 
	public GameObject points;	
	Vector2 shootPos;
	/// <summary>
	/// At 5 units per second with a 1.2 second lifetime, a shot reaches about 6 units, just under
	/// the 7-unit trigger range.
	/// </summary>
	float powerSpeed = 5;
	public int killPoints = 100;
	public GameObject deathParticle;
	public GameObject hitEffect;
	/// <summary>
	/// Starting at 1.3 puts the earliest first shot 1.3 seconds in; each shot resets it to 2.
	/// </summary>
	public float coolDown = 1.3f;
	public GameObject door;
	public bool multiKey;
	float myWidth;
	public bool hit;
	public Material hitMaterial;
	public Material defaultMaterial;
	private SpriteRenderer EnemySprite;
	Animator anim;
	int direction;
	float flashCounter = 0.2f;
	float x01;
	float y01;
	public float amplitude = 0.2f;
	public float blinkSpeed = 40;

	// Use this for initialization
	void Start () {
		Rb = GetComponent<Rigidbody2D>();
		player = FindObjectOfType<OruController>();
		myWidth = GetComponent<SpriteRenderer>().bounds.extents.x;
		EnemySprite= GetComponent<SpriteRenderer>();
		anim = GetComponent<Animator>();
		// The firing point is fixed here, half a unit below the starting position, and is not
		// updated later.
		shootPos= transform.position;
		shootPos.y -= 0.5f;
		x01 = transform.localScale.x;
	   y01 = transform.localScale.y;


	}
	
	void FixedUpdate () {
	if (health > 0)
	{
		if (hit)
		{
			if (flashCounter>0)
				{
			    flashCounter-=Time.deltaTime;
			    EnemySprite.material = hitMaterial;
				transform.localScale = new Vector2 (x01 - amplitude * Mathf.Sin(blinkSpeed * Time.time), y01 + amplitude * Mathf.Sin(blinkSpeed * Time.time));
				
		        }
			else
			{
				hit = false;
				flashCounter=0.2f;
				EnemySprite.material = defaultMaterial;
				transform.localScale = new Vector2 (x01, y01);
			}
		}
		coolDown-=Time.deltaTime;
		if (Mathf.Abs(transform.position.x - player.transform.position.x) <7)
		     {
		      if (Mathf.Abs(transform.position.y - player.transform.position.y) <0.7&& player.GetComponent<OruController>().health > 0)
		        {
				Vector3 rot = transform.eulerAngles;
					// The shot goes along direction, 1 or -1; when the x positions are equal it keeps its
					// last value.
					if(transform.position.x - player.transform.position.x < 0)
					{
					  direction = 1;
					 rot.y = 180;
					}
					else if(transform.position.x - player.transform.position.x > 0)
					{
					direction = -1;
					 rot.y = 0;
					}
					// The enemy turns to face the player only during the last second before a shot
					// is ready.
					if (coolDown < 1)
					transform.eulerAngles = rot;

				if (coolDown < 0)
				{
					anim.SetTrigger("attack");
				coolDown = 2;
				GameObject shoot = Instantiate(power, shootPos, Quaternion.identity);
			    // The value 1 marks the shot as enemy-fired; both enemy classes take damage only
			    // from shots marked 0.
			    shoot.GetComponent<PowerController>().shooterValue = 1;
                shoot.GetComponent<Rigidbody2D>().velocity = new Vector2( powerSpeed * direction, 0);
				Destroy(shoot, 1.2f);
				if (SoundManager.instance.audioSound)
				AudioSource.PlayClipAtPoint(shootSound, new Vector3(transform.position.x,transform.position.y,-10),1);
				}
				
	            }
		 }
	

	}
	else
	{
			// A linked door gets its open trigger and has its BoxCollider2D disabled.
			if (door)
			{			
			    Animator anim = door.GetComponent<Animator>();
			    anim.SetTrigger("open");
			    door.GetComponent<BoxCollider2D>().enabled = false;
			}
			
			GameObject particle = Instantiate(deathParticle, transform.position,Quaternion.identity);
			Destroy(particle,1);
			
			GameObject pts = Instantiate(points, transform.position,Quaternion.identity);
			pts.GetComponent<killPoints>().points= killPoints;
			
			if (SoundManager.instance.audioSound)
			{
			AudioSource.PlayClipAtPoint(death, GameManager.instance.mainCamPosition,0.6f);
			AudioSource.PlayClipAtPoint(deathVoice, GameManager.instance.mainCamPosition,1);
			}
			player.GetComponent<OruController>().killedEnemies++;
		    player.GetComponent<OruController>().killingPoints+= killPoints;
			// Integer Random.Range(0,3) yields 0, 1 or 2, so applause plays two times in three.
			if (Random.Range(0,3) !=0)
			GameManager.instance.PlayApplauseSound();
			
			Destroy(this.gameObject);
			// Disabled until the frame's end destroys it, so no later physics step repeats the death.
			enabled = false;
		    }
		
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		// Lasers are checked apart from layers; at 35 each, three bring 100 health to -5.
		if (other.gameObject.GetComponent<laser>())
			{
				hit = true;
				GameObject hitFx = Instantiate(hitEffect, transform.position, Quaternion.identity);
				Destroy(hitFx,1);
				health -= 35;
			}

		if (other.gameObject.layer == 13)
		{
			if (other.gameObject.GetComponent<PowerController>()&& other.gameObject.GetComponent<PowerController>().shooterValue == 0)
			{
			GameObject hitFx = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(hitFx,1);
			hit = true;
				// Damage rises with powerSeq: 6, 11, 18 and 25 for stages 1, 2, 3 and 6, and other
				// stages kill; stage 1 needs 17 hits to clear 100.
				if (other.gameObject.GetComponent<PowerController>().powerSeq == 1)
				{
					health -= 6;
				}
				else if (other.gameObject.GetComponent<PowerController>().powerSeq == 2)
				{
					health -= 11;
				}
				else if (other.gameObject.GetComponent<PowerController>().powerSeq == 3)
				{
					health -= 18;
				}
				else if (other.gameObject.GetComponent<PowerController>().powerSeq == 6)
				{
					health -= 25;
				}
				else
				{
				health = -1;
				}
				
				}

				
			}
		else if (other.gameObject.layer == 17)
		{
			GameObject hitFx = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(hitFx,1);
			health = -1;
		}
		else if (other.gameObject.layer == 18)
		{
			// Layer 18 deals the same 35 as a laser, while layer 17 kills outright.
			hit = true;
			GameObject hitFx = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(hitFx,1);
			health -= 35;
		}
	

	}
public static Vector2 toVector2(Vector3 vec3) {
    return new Vector2(vec3.x, vec3.y);
}
}
