/*
 * An enemy with 100 health. It turns toward the player and fires a short-lived power prefab every
 * 5 seconds while the player is alive and within 5 units horizontally and 1.2 vertically.
 * OnTriggerEnter2D takes damage according to the other collider's component or layer. Most hits
 * set hit, which starts a 0.1 s squash flash. They also schedule ShieldOn 0.7 s later, which on a
 * 1-in-2 chance raises a 0.7 s shield that replaces firing. Once health is 0 or below, FixedUpdate
 * spawns a score popup, credits the player's OruController, opens an optional door, plays sounds
 * and destroys the enemy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DiamondEnemy : MonoBehaviour
{
	/// <summary>
	/// Set by damage. FixedUpdate then shows the hit material for flashCounter seconds and clears
	/// it again.
	/// </summary>
	public bool hit = false;
    public Material hitMaterial;
    public Material defaultMaterial;
    SpriteRenderer EnemySprite;
    public GameObject Player;

    public GameObject shield;
    bool shieldOn;
    public GameObject points;
    public int killPoints = 150;
    Animator anim;
    /// <summary>
    /// Counts down on every living physics step, even while the player is out of range. So after 5
    /// s a shot can fire as soon as the player enters range.
    /// </summary>
    float coolDown = 5.0f;

    /// <summary>
    /// Four laser hits at 25 each take it from 100 to 0, and since death is checked with health
    /// &gt; 0, that is already fatal.
    /// </summary>
    float health = 100.0f;
    float flashCounter = 0.1f;
    float shieldTimer = 0.7f;

    public GameObject deathParticle;
    public GameObject hitEffect;

    public AudioClip shockSound;
    public AudioClip death;
    public AudioClip deathVoice;

    public GameObject power;

    public GameObject door;
    public bool multiKey;

    Vector2 shootPos;

    /// <summary>
    /// During a flash the x scale shrinks and the y scale grows by amplitude·sin(blinkSpeed·time).
    /// With the defaults each axis swings at most 0.2 around its original size.
    /// </summary>
    public float amplitude = 0.2f;
    public float blinkSpeed = 40f;
    float x0;
    float y0;

	void Start ()
	{
        EnemySprite = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        shield.gameObject.SetActive(false);

        // The original scale is kept so it can be restored once the flash ends.
        x0 = transform.localScale.x;
        y0 = transform.localScale.y;

    }

	void FixedUpdate()
	{
        if (health > 0)
        {
            coolDown -= Time.deltaTime;
            if (hit) 
            {
                if (flashCounter > 0)
                {
                    flashCounter -= Time.deltaTime;
                    EnemySprite.material = hitMaterial;
                    transform.localScale = new Vector2(x0 - amplitude * Mathf.Sin(blinkSpeed * Time.time),
                                                       y0 + amplitude * Mathf.Sin(blinkSpeed * Time.time));
                }
                else
                {
                    hit = false;
                    flashCounter = 0.1f;
                    EnemySprite.material = defaultMaterial;
                    transform.localScale = new Vector2(x0, y0);
                }
            }
			if (Mathf.Abs(transform.position.x - Player.transform.position.x) < 5.0f)
			{
				if(Mathf.Abs(transform.position.y - Player.transform.position.y) < 1.2f)
                {
					if (Player.GetComponent<OruController>().health > 0)
					{
						// rot.y is 0 (facing right) when the enemy is left of the player, and 180
						// otherwise. The same value decides the shot offset below.
						Vector3 rot = transform.eulerAngles;
						if (transform.position.x - Player.transform.position.x < 0)
						{
							rot.y = 0;
						}
						else
						{
							rot.y = 180;
						}
						transform.eulerAngles = rot;

						if (shieldOn) 
                        {
                            // While the shield is up no shot fires. After 0.7 s it drops and the
                            // timer is reset for the next time.
                            shield.gameObject.SetActive(true);
                            shieldTimer -= Time.deltaTime;
                            if (shieldTimer < 0)
                            {
                                shieldTimer = 0.7f;
                                shieldOn = false;
                                shield.gameObject.SetActive(false);
                            }
						}
						else if (coolDown < 0)
						{
							// The shot spawns 2.77 units right when facing right or 2.6 left
							// otherwise, and 0.4 down, with the enemy's facing. It is destroyed
							// after 0.4 s.
							coolDown = 5.0f;
							shootPos = transform.position;
                            if (rot.y == 0)
                            {
                                shootPos.x += 2.77f;
                            }
                            else
                            {
                                shootPos.x -= 2.6f;
                            }
                            shootPos.y -= 0.40f;
							GameObject laserP = Instantiate(power, shootPos, Quaternion.identity);

							laserP.transform.eulerAngles = rot;
							if (SoundManager.instance.audioSound)
								AudioSource.PlayClipAtPoint(shockSound, GameManager.instance.mainCamPosition, 1f);
							Destroy(laserP, 0.4f);
						}
					}
				}
                else
                {
					// Outside the vertical or horizontal range the animator is sent back to its
					// normal state.
					anim.SetTrigger("normal");
                }
			}
            else
            {
				anim.SetTrigger("normal");
            }
            
        }
        else
        {
			// Death branch: the popup shows killPoints, and the same amount is added to the
			// player's score along with one kill.
			GameObject pointsClone = Instantiate(points, transform.position, Quaternion.identity);
			pointsClone.GetComponent<killPoints>().points = killPoints;
			Player.GetComponent<OruController>().killedEnemies++;
			Player.GetComponent<OruController>().killingPoints += killPoints;
            if(door)
            {
                Animator anim = door.GetComponent<Animator>();
                anim.SetTrigger("open");
                // Disabling the door's collider lets the player pass once it opens.
                door.GetComponent<BoxCollider2D>().enabled = false;
            }

            if (SoundManager.instance.audioSound)
            {
				AudioSource.PlayClipAtPoint(death, GameManager.instance.mainCamPosition, .6f);
                AudioSource.PlayClipAtPoint(deathVoice, GameManager.instance.mainCamPosition, 1f);
            }
			Instantiate(deathParticle, transform.position, transform.rotation);
			// Random.Range with int bounds returns 0, 1 or 2, so applause plays two times in
			// three.
			if (Random.Range(0, 3) != 0)
				GameManager.instance.PlayApplauseSound();
			Destroy(gameObject);
			// Disabled until the frame's end destroys it, so no later physics step repeats the death.
			enabled = false;
        }
    }

    void ShieldOn() 
    {
		// Random.Range(0, 2) gives 0 or 1, so each scheduled call has an even chance of raising
		// the shield.
		if (Random.Range(0, 2) != 0)
			shieldOn = true;
    }

	void OnTriggerEnter2D(Collider2D other)
    {
		// The laser component is checked before the layers, so a laser on any layer always deals
		// 25 damage.
		if(other.gameObject.GetComponent<laser>())
        {
            Invoke(nameof(ShieldOn), 0.7f); 
            hit = true;
			health -= 25.0f;
			GameObject newhitEffect = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(newhitEffect, 1.0f);
		}
        else if (other.gameObject.layer == 13)
		{
            hit = true;
            Invoke(nameof(ShieldOn), 0.7f);
            // Layer 13 always flashes and schedules the shield. Damage applies only when a
            // PowerController has shooterValue 0: powerSeq 1 to 4 deals 6, 8, 10 or 15, and any
            // other powerSeq kills outright.
            if (other.gameObject.GetComponent<PowerController>() && other.gameObject.GetComponent<PowerController>().shooterValue == 0)
            {
                GameObject newhitEffect = Instantiate(hitEffect, transform.position, Quaternion.identity);
                Destroy(newhitEffect, 1.0f);
                if (other.gameObject.GetComponent<PowerController>().powerSeq == 1) 
                {
                    health -= 6.0f;
                }
                else if (other.gameObject.GetComponent<PowerController>().powerSeq == 2)
                {
                    health -= 8.0f;
                }
                else if (other.gameObject.GetComponent<PowerController>().powerSeq == 3)
                {
                    health -= 10.0f;
                }
                else if (other.gameObject.GetComponent<PowerController>().powerSeq == 4)
                {
                    health -= 15.0f;
                }
                else
                {
                    health = -1.0f;
                }
            }
        }
		else if (other.gameObject.layer == 17)
        {
			// Layer 17 kills at once, with no flash or shield.
			GameObject newhitEffect = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(newhitEffect, 1.0f);
			health = -1.0f;
        }
        else if (other.gameObject.layer == 18)
        {
			GameObject newhitEffect = Instantiate(hitEffect, transform.position, Quaternion.identity);
			Destroy(newhitEffect, 1.0f);
            Invoke(nameof(ShieldOn), 0.7f);
            hit = true;
            // At 17.5 per hit, six hits are needed: five leave 12.5, and the sixth brings health
            // to -5.
            health -= 17.5f;
        }

    }
}
