/*
 * Drives a boss enemy. While it is alive and within 7 units of the player on both axes, it fires
 * one of three bullet patterns each time its cooldown expires, and its triggers lower health and
 * set hit. FixedUpdate mirrors health to the slider, runs a 0.2-second squash flash while hit is
 * set, and attacks only otherwise, so a flashing owl neither shoots nor ticks its cooldown. At
 * zero health it spawns particles, a key and a points popup, credits the player and destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class OwlEnemy : MonoBehaviour {
	public Slider enemyHealthBar;
	public GameObject bullet,Player,deathParticle,hitEffect,points,key;
	/// <summary>
	/// coolDown counts down only while the player is in range. x0 and y0 hold the starting scale,
	/// which is restored when a flash ends.
	/// </summary>
	private float coolDown=2f,x0,y0;
	private Animator anim;
	public float health=100f;
	private Vector2[] wayPoints= new Vector2[8];
	private Vector2 pos,startPos;
	public bool advance;
	private bool firingStart;
	/// <summary>
	/// multiShots caps a volley; it starts at 10 but is refilled to 5 after each volley ends.
	/// </summary>
	private int killPoints=200,multiShots=10;
	public bool hit;
	public Material hitMaterial,defaultMaterial;
	private SpriteRenderer EnemySprite;
	public AudioClip deathBurst,deathVoice,shootSound;
	private float flashCounter=0.2f;
	public float amplitude=0.2f,blinkSpeed=40f;
	
	/// <summary>
	/// The ring runs (+1,0), (+1,-1), (0,-1), (-1,-1), (-1,0), (-1,+1), (0,+1), (+1,+1) relative to
	/// startPos.
	/// </summary>
	void Start () {
		startPos=transform.position;
		enemyHealthBar.value=100f;
		pos=startPos;
		pos.x++;
		wayPoints[0]=pos;
		pos.y--;
		wayPoints[1]=pos;
		pos.x--;
		wayPoints[2]=pos;
		pos.x--;
		wayPoints[3]=pos;
		pos.y++;
		wayPoints[4]=pos;
		pos.y++;
		wayPoints[5]=pos;
		pos.x++;
		wayPoints[6]=pos;
		pos.x++;
		wayPoints[7]=pos;
		
		anim=GetComponent<Animator>();
		EnemySprite=GetComponent<SpriteRenderer>();
		x0=transform.localScale.x;
		y0=transform.localScale.y;
	}
	void FixedUpdate () {
			enemyHealthBar.value=health;
		if (health <= 0) {
			Instantiate(deathParticle,transform.position,transform.rotation);
			Instantiate(key,transform.position,Quaternion.identity);
			GameObject pointsCollected=Instantiate(points,transform.position,Quaternion.identity);
			pointsCollected.GetComponent<killPoints>().points=killPoints;
			FindObjectOfType<setCameraView>().enemyAlive=false;
			Player.GetComponent<OruController>().killedEnemies++;
			Player.GetComponent<OruController>().killingPoints+=killPoints;
			if(SoundManager.instance.audioSound){
				AudioSource.PlayClipAtPoint(deathBurst,GameManager.instance.mainCamPosition,0.8f);
				AudioSource.PlayClipAtPoint(deathVoice,GameManager.instance.mainCamPosition);
				GameManager.instance.PlayApplauseSound();
			}
			// Disabled until the destroy at the frame's end, so the death rewards run once.
			Destroy(gameObject);
			enabled = false;
		} else if (hit) {
			if (flashCounter > 0) {
				flashCounter -= Time.deltaTime;
				EnemySprite.material = hitMaterial;
				// X and y scale swing in opposite phase: with amplitude 0.2, the sprite becomes up
				// to 0.2 narrower while 0.2 taller, which gives a squash-and-stretch wobble.
				transform.localScale=new Vector2(x0- amplitude * Mathf.Sin(blinkSpeed * Time.time),
				                                 y0+ amplitude * Mathf.Sin(blinkSpeed * Time.time));
			}else{
				hit = false;
				flashCounter = .2f;
				EnemySprite.material = defaultMaterial;
				transform.localScale=new Vector2(x0,y0);
	        }
			
		} else {
			if (Mathf.Abs(transform.position.x - Player.transform.position.x) < 7) {
				
				if (Mathf.Abs(transform.position.y - Player.transform.position.y) < 7) {
					
					coolDown -= Time.deltaTime;
					
					if (Player.GetComponent<OruController>().health > 0) {
						if (coolDown < 0) {
							anim.SetBool ("attack", true);
							coolDown = 2;
							
							// The integer Random.Range excludes its maximum, so shootValue is 0, 1
							// or 2. A 0 fires the eight-way burst, a 1 fires one aimed shot, and a
							// 2 with advance set starts a volley.
							int shootValue=Random.Range(0,3);
							
							// The && binds tighter than ||, so once firingStart is true the volley
							// continues whatever the roll. Each shot drops coolDown to 0.3 seconds
							// until multiShots hits 0; the next turn then ends the volley, fires
							// nothing and refills it.
							if (shootValue==2 && advance || firingStart) {
								if (multiShots > 0) {
									multiShots--;
									// This vector points from the player to the owl, so the
									// negative speed below sends the bullet toward the player.
									Vector2 direction = transform.position - Player.transform.position;
									direction.Normalize ();
									GameObject shot = Instantiate (bullet, transform.position, Quaternion.identity);
						// Every owl bullet carries shooterValue 1, and the layer-13 branch in
						// OnTriggerEnter2D counts only bullets with shooterValue 0.
						shot.GetComponent<PowerController>().boss=true;
						shot.GetComponent<PowerController>().shooterValue=1;
						shot.GetComponent<Rigidbody2D>().velocity = direction * -3.5f;
						Destroy (shot, 4);
									if (SoundManager.instance.audioSound) {
										AudioSource.PlayClipAtPoint(shootSound,new Vector3(transform.position.x,transform.position.y,-10f),1f);
									}	
									
									firingStart = true;
									coolDown = 0.3f;
								} else {
									firingStart = false;
									multiShots = 5;
								}
							} else if (shootValue==0) {
								if (SoundManager.instance.audioSound) {
									AudioSource.PlayClipAtPoint(shootSound,new Vector3(transform.position.x,transform.position.y,-10f),1f);
								}

								for (int i = 0; i < 8; ++i) {
									// startPos minus each ring point sends the eight bullets outward in
									// all directions at 2.5.
									Vector2 direction = startPos - wayPoints[i];
									direction.Normalize();
									GameObject shot=Instantiate(bullet,transform.position,Quaternion.identity);
						shot.GetComponent<PowerController>().boss=true;
						shot.GetComponent<PowerController>().shooterValue=1;
									shot.GetComponent<Rigidbody2D>().velocity = direction * 2.5f;	
						Destroy (shot, 4);
								}
							}else if(shootValue==1){
								Vector2 direction = transform.position - Player.transform.position;
								direction.Normalize();
								GameObject shot=Instantiate(bullet,transform.position,Quaternion.identity);
						shot.GetComponent<PowerController>().boss=true;
						shot.GetComponent<PowerController>().shooterValue=1;
								shot.GetComponent<Rigidbody2D>().velocity = direction *-3.5f;	
						Destroy (shot, 4);
								if(SoundManager.instance.audioSound){
									AudioSource.PlayClipAtPoint(shootSound,new Vector3(transform.position.x,transform.position.y,-10f),1f);
								}
							}
							
						} else {
							anim.SetBool ("attack", false);
						}
					}
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		// Damage per hit is 6 for a laser, 3, 4.5 or 6 by powerSeq for layer-13 bullets, and 7.5
		// for layers 17 and 18. From 100 health, for example, it takes 17 laser hits to reach
		// zero.
		if (other.gameObject.GetComponent<laser>()) {
			health-=6;
			GameObject hitOwl=Instantiate(hitEffect,transform.position,Quaternion.identity);
			Destroy(hitOwl,1f);
			hit=true;
			
		} else if (other.gameObject.layer == 13) {
			if(other.gameObject.GetComponent<PowerController>().shooterValue==0){
				GameObject hitOwl=Instantiate(hitEffect,transform.position,Quaternion.identity);
				Destroy(hitOwl,1f);
				hit=true;
			switch (other.gameObject.GetComponent<PowerController>().powerSeq) {
			case 1:
				health-=3;
				break;
			case 2:
				health-=4.5f;
				break;
			case 3:
				health-=6;
				break;
			default:
				break;
				}

			}
		} else if (other.gameObject.layer == 17) {
			hit=true;
			health-=7.5f;
			GameObject hitOwl=Instantiate(hitEffect,transform.position,Quaternion.identity);
			Destroy(hitOwl,1f);
		} else if (other.gameObject.layer == 18) {
			hit=true;
			health-=7.5f;
			GameObject hitOwl=Instantiate(hitEffect,transform.position,Quaternion.identity);
			Destroy(hitOwl,1f);
		}
		
	}
}
