/*
 * Runs an enemy that turns to face the player and fires horizontal bullets when the player is near
 * and at about the same height. When hit it flashes and squashes; on death it opens a door or
 * counts a key, then pays out points. OnTriggerEnter2D lowers health and sets hit. FixedUpdate
 * then spends 0.2 s on the hit animation, during which it does not shoot, and runs the death
 * branch once health reaches zero or below.
 */
using UnityEngine;

public class LaserEye : MonoBehaviour
{
    //rigidbody and animator
    private Rigidbody2D rb;
    private Animator anim;
    //particles
    public GameObject deathParticles;
    public GameObject hitEffect;
    //Game objects
    public GameObject Player;
    public GameObject bullet;
    public GameObject points;
    //sounds
    public AudioClip shootSound;
    public AudioClip death;
    public AudioClip deathVoice;

    //variables
    public bool hit;
    public Material hitMaterial; //Material in your sprite Editor
    public Material defaultMaterial; //Material to change
    private SpriteRenderer EnemySprite;
    /// <summary>
    /// coolDown first delays the opening shot by 1.7 s; after every shot it is reset to 2.4 s.
    /// </summary>
    public float health = 100, maxVel = 1, coolDown = 1.7f;
    public int killPoints = 150;
    private int p;
    public GameObject door;
    public bool multiKey;
    private GameObject shoot;
    /// <summary>
    /// Length of the hit flash in seconds, restored after each flash.
    /// </summary>
    private float flashCounter = 0.2f;
    /// <summary>
    /// These set the size and speed of the squash while the hit flash plays.
    /// </summary>
    public float amplitude = 0.2f, blinkSpeed = 40;

    private float x0, y0;

    // INITIALIZATION
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        EnemySprite = GetComponent<SpriteRenderer>();
        // The starting scale is saved so the squash can return to it once the flash ends.
        x0 = transform.localScale.x;
        y0 = transform.localScale.y;

    }

    // AFTER PHYSICS CALCULATIONS -- AFTER RIGIDBODIES ARE UPDATED
    void FixedUpdate()
    {
        if (health > 0)
        {
            //set out side limits for velocity
            if (rb.velocity.y > maxVel)
            {
                // Only positive velocity components are capped at maxVel; negative ones pass
                // through unchanged.
                rb.velocity = new Vector2(rb.velocity.x, maxVel);
            }

            if (rb.velocity.x > maxVel)
            {
                rb.velocity = new Vector2(maxVel, rb.velocity.y);
            }


            //blink when hit
            if (hit)
            {

                // Width and height swing in opposite phase by up to amplitude. With 0.2 and
                // blinkSpeed 40, one cycle takes about 0.16 s, so roughly one full squash fits
                // into the 0.2 s flash.
                if (flashCounter > 0)
                {
                    flashCounter -= Time.deltaTime;
                    EnemySprite.material = hitMaterial;
                    transform.localScale = new Vector2(x0 - amplitude * Mathf.Sin(blinkSpeed * Time.time), y0 + amplitude * Mathf.Sin(blinkSpeed * Time.time));
                }
                else
                {
                    // When the flash ends, the material and scale are restored, and shooting can
                    // resume on the next step.
                    hit = false;
                    flashCounter = 0.2f;
                    EnemySprite.material = defaultMaterial;
                    transform.localScale = new Vector2(x0, y0);
                }
            }
            else
            {
                //start shooting

                if (Mathf.Abs(transform.position.x - Player.transform.position.x) < 10)
                {

                    //is same height
                    if (Mathf.Abs(transform.position.y - Player.transform.position.y) < 1.5)
                    {
                        Vector3 rot = transform.eulerAngles;
                        // A negative difference means the player is to the right, which gives
                        // rotation 180; if the x values are equal, the current facing is kept.
                        if (transform.position.x - Player.transform.position.x < 0)
                        {
                            rot.y = 180;
                        }
                        else if (transform.position.x - Player.transform.position.x > 0)
                        {
                            rot.y = 0;
                        }
                        transform.eulerAngles = rot;

                        coolDown -= Time.deltaTime;
                        // coolDown only counts down while the player is inside the 10 by 1.5
                        // window, and leaving the window does not reset it.
                        if (coolDown < 0)
                        {
                            coolDown = 2.4f;
                            Vector2 shootPos = transform.position;
                            // Rotation 180 means the player is to the right, so the bullet spawns
                            // 0.7 to the right and moves at +100; otherwise it spawns to the left
                            // and goes at -100.
                            if (rot.y == 180)
                            {
                                shootPos.x += 0.7f;
                                shoot = Instantiate(bullet, shootPos, Quaternion.identity);
                                shoot.GetComponent<Rigidbody2D>().velocity = new Vector2(100, 0);
                            }
                            else
                            {
                                shootPos.x -= 0.7f;
                                shoot = Instantiate(bullet, shootPos, Quaternion.identity);
                                shoot.GetComponent<Rigidbody2D>().velocity = new Vector2(-100, 0);
                            }

                            // Each bullet is removed 3 s after it is spawned.
                            Destroy(shoot, 3);

                            if (SoundManager.instance.audioSound)
                            {
                                // The shot sound plays at the enemy's x and y with z set to -10.
                                AudioSource.PlayClipAtPoint(shootSound, new Vector3(transform.position.x, transform.position.y, -10), 1.0f);
                            }
                        }
                    }

                }
            }
        }
        else
        {
            // A dead enemy opens its assigned door if it has one; if not and multiKey is set, it
            // adds one key to the MultiKeyDoor-tagged object; with neither, it only gives points.
            if (door)
            {
                Animator doorAnim = door.GetComponent<Animator>();
                doorAnim.SetTrigger("open");
                door.GetComponent<BoxCollider2D>().enabled = false;
            }
            else if (multiKey)
            {
                // FindGameObjectWithTag returns one active object with that tag.
                door = GameObject.FindGameObjectWithTag("MultiKeyDoor");
                door.GetComponent<multiKeyDoor>().keysCount++;
            }
            //add points
            GameObject pointsClone = Instantiate(points, transform.position, Quaternion.identity);
            pointsClone.GetComponent<killPoints>().points = killPoints;
            Destroy(gameObject);
            Player.GetComponent<OruController>().killedEnemies++;
            Player.GetComponent<OruController>().killingPoints += killPoints;
            Instantiate(deathParticles, transform.position, transform.rotation);
            if (SoundManager.instance.audioSound)
            {
                AudioSource.PlayClipAtPoint(death, GameManager.instance.mainCamPosition, 0.6f);
                AudioSource.PlayClipAtPoint(deathVoice, GameManager.instance.mainCamPosition, 1f);
            }
            // The integer Random.Range(0,3) returns 0, 1 or 2, so applause plays on two deaths out
            // of three.
            if(Random.Range(0,3)!=0){
                GameManager.instance.PlayApplauseSound();
            }


            //remove object
            Destroy(gameObject); // you dont want all this thing to run anymore 
            // Disabled until the frame's end destroys it, so no later physics step repeats the death.
            enabled = false;
        }

    }

    //detect collision
    private void OnTriggerEnter2D(Collider2D other)
    {
        // A layer 8 contact only fires the "ground" animation trigger and causes no damage.
        if (other.gameObject.layer == 8)
        {
            anim.SetTrigger("ground");
        }
        else if (other.gameObject.layer == 13)
        {
            //if got hit by a relative firebolt or weapon
            if (other.gameObject.GetComponent<laser>())
            {
                GameObject hitEf = Instantiate(hitEffect, transform.position, Quaternion.identity);
                Destroy(hitEf, 1);
                // A laser hit takes 17.5 health, so six hits (105) kill from 100.
                health -= 17.5f;
                hit = true;
            }
            else if (other.gameObject.GetComponent<PowerController>().shooterValue == 0)
            {
                hit = true;
                GameObject hitEf = Instantiate(hitEffect, transform.position, Quaternion.identity);
                Destroy(hitEf, 1);
                // powerSeq values 1, 2 and 3 deal 4, 10 and 15 damage, and any other value kills
                // outright by setting health to -1. For example, three seq-3 hits leave 55.
                switch (other.gameObject.GetComponent<PowerController>().powerSeq)
                {
                    case 1:
                        {
                            health -= 4;
                            break;
                        }
                    case 2:
                        health -= 10; break;
                    case 3:
                        health -= 15; break;
                    default:
                        health = -1; break;

                }
            }
        }
        else if (other.gameObject.layer == 17)
        {
            GameObject hitEf = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(hitEf, 1);
            hit = true;
            // A layer 17 contact kills at once, whatever health is left.
            health = -1;
        }
        else if (other.gameObject.layer == 18)
        {
            GameObject hitEf = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(hitEf, 1);
            hit = true;
            // Hits from layer 18 do the same 17.5 damage as a laser hit.
            health -= 17.5f;
        }
    }
}
