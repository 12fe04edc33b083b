/*
 * Runs a boss enemy on each physics step. While the player stands inside an x-range, the boss
 * hovers, chases the player and alternates between a laser child and bullet volleys.
 * OnTriggerEnter2D only lowers health (and sometimes sets hit), and FixedUpdate reads health to
 * choose one of three branches: the first encounter's escape, the death sequence, or combat. The
 * laser and bullet phases hand over to each other through laserAttack, laserTimer and Timer. The
 * same cooldown field paces both the volleys and the death explosions. An audio clip stays paused
 * except while the FinalBossAttack animation state plays and sound is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class KingGod : MonoBehaviour
{
    //game objects
    public GameObject player;
    public GameObject bullet;
    public GameObject blast;
    public GameObject points;
    public GameObject deathParticles;
    public GameObject hitEffect;
    public GameObject CelebrationParticles;
    public GameObject door;
    public GameObject camera;
    //variables
    private int killPoints = 500;
    /// <summary>
    /// cooldown is reused by both the bullet volley and the death explosions; delay cycles the
    /// bullet window; deathDelay is the 3 second death sequence before removal.
    /// </summary>
    private float cooldown = 0.1f, delay = 4, deathDelay = 3;
    /// <summary>
    /// flashCounter is how many seconds the hit material stays on after a hit; it restarts at 0.1
    /// after each flash.
    /// </summary>
    private float health = 100, flashCounter = 0.1f;
    private Vector3 shootPos;
    private Animator anim;
    public Slider enemyHealthBar;
    public bool hit;
    private bool laserAttack = true;
    public Material hitMaterial; //Material in your sprite Editor
    public Material defaultMaterial; //Material to change
    private SpriteRenderer EnemySprite;
    private bool stop;
    /// <summary>
    /// y0 is the base height for the hover bob, laserTimer is the length of one laser burst in
    /// seconds, and Timer is how long the bullet phase lasts before the laser returns.
    /// </summary>
    private float y0, laserTimer = 2.7f, Timer = 8;
    /// <summary>
    /// The player's x must lie strictly between start and finish for the boss to fight; Start
    /// switches this range to 163–185 for the first encounter.
    /// </summary>
    private float start = 273.5f, finish = 293;
    public bool first;

    //sound
    private AudioSource audioSource;
    public AudioClip enemyLaughSound;
    public AudioClip BlastSound;
    public AudioClip CelebrationSound;

    private Rigidbody2D Rb;
    private bool attackStart;

    // INITIALIZATION
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
 
     	// The clip is started and paused at once, so FixedUpdate can resume and pause it in place.
     	audioSource.Play ();
     	audioSource.Pause ();
        // The hover in the combat branch moves the boss at most 0.1 above or below this recorded
        // height.
        y0 = transform.position.y;
        anim = GetComponent<Animator>();
        EnemySprite = GetComponent<SpriteRenderer>();
        Rb = GetComponent<Rigidbody2D>();
        // The first encounter uses an earlier arena range, and it also takes the escape branch in
        // FixedUpdate once health falls under 70.
        if (first)
        {
            start = 163;
            finish = 185;
        }
    }

    // AFTER PHYSICS CALCULATIONS -- AFTER RIGIDBODIES ARE UPDATED
    void FixedUpdate()
    {

        		if(anim.GetCurrentAnimatorStateInfo(0).IsName("FinalBossAttack") && SoundManager.instance.audioSound){
        			audioSource.UnPause ();
        		}else{
        			audioSource.Pause ();
        		}

        // The slider is set from health on every step, so hits show on the bar without any call of
        // their own.
        enemyHealthBar.value = health;
        //blink when hit
        if (hit)
        {
            // Over about 0.1 s of fixed steps the sprite keeps hitMaterial; after that the default
            // material returns and the counter is reset for the next hit.
            if (flashCounter > 0)
            {
                flashCounter -= Time.deltaTime;
                EnemySprite.material = hitMaterial;
            }
            else
            {
                hit = false;
                flashCounter = 0.1f;
                EnemySprite.material = defaultMaterial;
            }
        }

        // This test comes before the death test, so a first-encounter boss never dies here. Any
        // hit that drops health under 70, including the layer 17 hit that sets it to -3, instead
        // lifts the boss 0.1 each step, opens the door and removes it after 3 seconds, with no
        // points awarded.
        if (health < 70 && first)
        {
            transform.position = new Vector2(transform.position.x, transform.position.y + 0.1f);
            Animator doorAnim1 = door.GetComponent<Animator>();
            doorAnim1.SetTrigger("open");
            door.GetComponent<BoxCollider2D>().enabled = false;
            anim.SetBool("attack", false);
            transform.GetChild(0).gameObject.SetActive(false);
            attackStart = false;
            camera.GetComponent<PauseScript>().showNotify("It's not over!");
            
            // This branch runs on every step until removal, so stop makes sure the delayed Destroy
            // is scheduled only once.
            if (!stop)
            {
                Destroy(this.gameObject, 3);
                stop = true;
            }
        }
        else if (health <= 0)
        {
            anim.SetBool("attack", false);
            transform.GetChild(0).gameObject.SetActive(false);
            attackStart = false;
            // The dying boss is held in place while the explosions play.
            Rb.velocity = Vector2.zero;
            cooldown -= Time.deltaTime;
            deathDelay -= Time.deltaTime;
            // Each explosion appears up to 1 unit away from the centre on each axis.
            Vector3 pos = new Vector3(transform.position.x + Random.Range(-1f, 1f), transform.position.y + Random.Range(-1f, 1f), 0);
            // Because cooldown resets to 0.14, explosions spawn about seven times a second over
            // the 3 s deathDelay, roughly 21 in all, and each is removed after 0.5 s.
            if (cooldown < 0)
            {
                GameObject blastbloom = Instantiate(blast, pos, Quaternion.identity);

                // The integer Random.Range(0,2) returns 0 or 1, so about half of the explosions
                // play the blast sound.
                if(SoundManager.instance.audioSound && Random.Range(0,2)==0){
                   AudioSource.PlayClipAtPoint(BlastSound, GameManager.instance.mainCamPosition, 1.0f);
                }

                cooldown = 0.14f;
                Destroy(blastbloom, 0.5f);
            }
            if (deathDelay < 0)
            {
                // Once deathDelay runs out, the points are paid out a single time, because the
                // component disables itself below.
                GameObject pointsClone = Instantiate(points, transform.position, Quaternion.identity);
                pointsClone.GetComponent<killPoints>().points = killPoints;
                player.GetComponent<OruController>().killedEnemies++;
                player.GetComponent<OruController>().killingPoints += killPoints;
                Instantiate(deathParticles, transform.position, transform.rotation);
                Animator doorAnim = door.GetComponent<Animator>();
                doorAnim.SetTrigger("open");

                door.GetComponent<BoxCollider2D>().enabled = false;
                // The celebration effect, its sound and the closing message only happen when
                // CelebrationParticles is assigned.
                if (CelebrationParticles)
                {
                    CelebrationParticles.SetActive(true);
                    if(SoundManager.instance.audioSound)
                        {
                            AudioSource.PlayClipAtPoint(CelebrationSound, GameManager.instance.mainCamPosition , 1.0f);
                        }
            camera.GetComponent<PauseScript>().showNotify("Congratulations! World is saved.");
                }
                Destroy(this.gameObject);
                // Disabled until the frame's end destroys it, so no later physics step repeats the
                // death.
                enabled = false;
            }
        }
        else
        {
            // The boss bobs 0.1 above and below y0 with sin(5t), which gives one full bob about
            // every 1.26 s.
            transform.position = new Vector2(transform.position.x, y0 + 0.1f * Mathf.Sin(5 * Time.time));
            //check player position
            if (player.transform.position.x > start && player.transform.position.x < finish)
            {
                //laser attack
                if (laserAttack)
                {
                    //follow player
                    Rb.velocity = new Vector2(-(transform.position.x - player.transform.position.x), Rb.velocity.y);

                    //is near
                    if (Mathf.Abs(transform.position.x - player.transform.position.x) < 1f)
                    {
                        // Within 1 unit of the player the laser starts: child 0 is shown, and
                        // attackStart keeps the burst running while the player stays inside the
                        // range.
                        anim.SetBool("attack", true);
                        transform.GetChild(0).gameObject.SetActive(true);
                        attackStart = true;
                    }

                    // During a burst the boss keeps following the player, and the camera is asked
                    // to shake.
                    if (attackStart)
                    {
                        camera.GetComponent<CameraFollow>().shake = true;
                        laserTimer -= Time.deltaTime;
                        // After 2.7 s the laser ends, the boss stops, and laserAttack switches to
                        // the bullet phase; laserTimer is reset for the next burst.
                        if (laserTimer < 0)
                        {
                            laserTimer = 2.7f;
                            anim.SetBool("attack", false);
                            transform.GetChild(0).gameObject.SetActive(false);
                            attackStart = false;
                            laserAttack = false;
                            Rb.velocity = Vector2.zero;
                        }
                    }
                }
                else
                {
                    //timer
                    Timer -= Time.deltaTime;
                    // After 8 s of bullet phase the laser phase comes back, and Timer is reset.
                    if (Timer < 0)
                    {
                        laserAttack = true;
                        Timer = 8;
                    }

                    //regular attack
                    delay -= Time.deltaTime;
                    cooldown -= Time.deltaTime;
                    // delay counts down from 4, and shots fire only while it is between 3 and 1.5,
                    // at most one per 0.5 s cooldown. Each 4-second cycle therefore gives a volley
                    // of about three bullets followed by a pause.
                    if (delay < 3 && cooldown < 0 && delay > 1.5)
                    {
                        shootPos = transform.position;
                        shootPos.y += 1;
                        cooldown = 0.5f;
                        // The vector runs from the player to shootPos; multiplied by -5 it becomes
                        // speed 5 toward the player. For example, shootPos (10,3) and player
                        // (7,-1) give (3,4), which normalizes to (0.6,0.8), for a velocity of
                        // (-3,-4).
                        Vector2 direction = shootPos - player.transform.position;
                        direction.Normalize();
                        GameObject shoot = Instantiate(bullet, shootPos, Quaternion.identity);
                        // A shooterValue of 1 marks boss bullets. OnTriggerEnter2D only counts
                        // layer 13 hits whose shooterValue is 0, so the boss's own bullets do not
                        // hurt it.
                        shoot.GetComponent<PowerController>().shooterValue = 1;
                        shoot.GetComponent<Rigidbody2D>().velocity = direction * -5;
                        // Bullets moving right are turned 180° about y so their sprite faces the
                        // way they travel.
                        if (shoot.GetComponent<Rigidbody2D>().velocity.x > 0)
                        {
                            Vector3 rot = shoot.transform.eulerAngles;
                            rot.y = 180;
                            shoot.transform.eulerAngles = rot;
                        }
                        Destroy(shoot, 6);
                    }
                    // At the end of each 4-second cycle the boss laughs and the cycle starts
                    // again.
                    if (delay < 0)
                    {
                        if (SoundManager.instance.audioSound)
                        {
                            AudioSource.PlayClipAtPoint(enemyLaughSound, GameManager.instance.mainCamPosition, 1.0f);
                        }
                        delay = 4;
                    }
                }
            }
            else
            {
                // When the player leaves the range, movement and any laser burst stop, while the
                // phase timers keep their current values.
                Rb.velocity = Vector2.zero;
                anim.SetBool("attack", false);
                transform.GetChild(0).gameObject.SetActive(false);
                attackStart = false;
            }
        }

    }

    //detect collision
    private void OnTriggerEnter2D(Collider2D other)
    {
        //if got hit by a relative firebolt or weapon
        if (other.gameObject.GetComponent<laser>())
        {
            // A laser hit takes 4 health, so it needs 25 such hits to empty a full bar.
            health -= 4;
            GameObject hitEf = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(hitEf, 1);
        }
        else if (other.gameObject.layer == 13 && other.GetComponent<PowerController>().shooterValue == 0)
        {
            GameObject hitEf = Instantiate(hitEffect, other.gameObject.transform.position, Quaternion.identity);
            Destroy(hitEf, 1);
            // powerSeq values 1, 2 and 3 deal 1.5, 2.5 and 4 damage; any other value leaves health
            // as it is, though the hit effect still spawns.
            switch (other.gameObject.GetComponent<PowerController>().powerSeq)
            {
                case 1:
                    health -= 1.5f; break;
                case 2:
                    health -= 2.5f; break;
                case 3:
                    health -= 4f; break;

            }
        }
        else if (other.gameObject.layer == 17)
        {
            hit = true;
            // Health is set to -3 rather than reduced, so on its next step FixedUpdate takes the
            // death branch, or the escape branch for the first encounter.
            health = -3;
            GameObject hitEf = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(hitEf, 1);
        }
        else if (other.gameObject.layer == 18)
        {
            GameObject hitEf = Instantiate(hitEffect, transform.position, Quaternion.identity);
            Destroy(hitEf, 1);
            // Hits from layer 18 take 6 health each.
            health -= 6;
        }
    }
}
