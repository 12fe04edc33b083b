/*
 * A hopping enemy. While untouched, each physics step casts a short line down to check for ground
 * and one backward to check for a wall. It reverses at walls and hops every 0.24 s while grounded.
 * If it stays motionless for 1.5 s it plays its touched animation and is destroyed. A trigger with
 * layer 12 damages and pushes that object, and layers 13 and 17 just end the bug. Each of these
 * contacts stops it, makes it static, plays the explosion sound and destroys it 0.72 s later.
 */
using UnityEngine;

public class FireBug : MonoBehaviour
{
    private Rigidbody2D Rb;
    public float jumpForce = 10.0f;
    public LayerMask groundCheckLayerMask;
    public LayerMask wallCheckLayerMask;

    public AudioClip explodeSound;

    float delay = 0.24f;
    bool notTouched = true;
    /// <summary>
    /// Starts at -1; combined with the 2.4 hop speed this sets which way it travels.
    /// </summary>
    int direction = -1;
    private Animator anim;
    /// <summary>
    /// 25 × 0.06 gives 1.5 s of standing still before it dies on its own.
    /// </summary>
    float deathTime = 25.0f*0.06f;

    void Start()
    {
        Rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        // The timer only counts while both velocity components are exactly zero. Any motion resets
        // it to 1.5 s.
        if(Rb.velocity.x == 0 && Rb.velocity.y == 0)
        {
            deathTime -= Time.deltaTime;
            if(deathTime < 0.0f)
            {
                anim.SetTrigger("touched");
                Destroy(gameObject, 0.72f);
            }
        }
        else
            deathTime = 25.0f*0.06f;
        if(notTouched)
        {
            Vector2 bugPosition = transform.position;
            // The ground line reaches 0.35 units straight down.
            bool grounded = Physics2D.Linecast(bugPosition, bugPosition + Vector2.down * 0.35f, groundCheckLayerMask);
            // The wall ray goes 0.3 units opposite transform.right; turning 180 degrees on Y flips
            // both the facing and direction.
            bool wall = Physics2D.Linecast(bugPosition, bugPosition - toVector2(transform.right) * 0.3f, wallCheckLayerMask);
            Debug.DrawLine(bugPosition, bugPosition - toVector2(transform.right) * 0.3f);
            if(wall)
            {
                direction = -direction;
                Vector3 temp = transform.eulerAngles;
                temp.y+=180;
                transform.eulerAngles = temp;
            }
            if(grounded)
            {
                anim.SetBool("grounded", true);
                // Every 0.24 s on the ground it hops 2.4 sideways along direction and 3.4 up.
                delay -= Time.deltaTime;
                if(delay < 0.0f)
                {
                    Rb.velocity = new Vector2(2.4f * direction, 3.4f);
                    delay = 0.24f;
                }
            }
            else
            {
                anim.SetBool("grounded", false);
            }      
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.layer == 12) 
        {
            // Damage and push are skipped when the player's powerSeq is 4 or its health is below
            // zero. The push follows the sign of the bug's x velocity, so zero or leftward
            // velocity pushes left by 12.
            if(other.gameObject.GetComponent<OruController>().powerSeq != 4   &&  other.gameObject.GetComponent<OruController>().health >= 0)
            {
				other.gameObject.GetComponent<OruController>().flashActive = true;
                other.gameObject.GetComponent<OruController>().health -= 20f;
                if(Rb.velocity.x > 0)
                    other.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right*12.0f);
                else
                    other.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right*12.0f * -1.0f);
                
            }
            Rb.velocity = Vector2.zero;
            // GetComponent returns only one BoxCollider2D, so for layers 12 and 17 one collider is
            // disabled.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            // Making the body static keeps it in place for the 0.72 s death animation.
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

            notTouched = false;
            anim.SetTrigger("touched");
            if(SoundManager.instance.audioSound)
                AudioSource.PlayClipAtPoint(explodeSound, new Vector3(transform.position.x, transform.position.y, -10f), 1f);
            Destroy(gameObject, 0.72f);
        }
        else if(other.gameObject.layer == 13)
        {
            Rb.velocity = Vector2.zero;
            // A layer 13 hit disables every BoxCollider2D on the bug.
            BoxCollider2D[] cols = gameObject.GetComponents<BoxCollider2D>();
            foreach(BoxCollider2D c in cols)
                c.enabled = false;
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            notTouched = false;
            anim.SetTrigger("touched"); 
            if(SoundManager.instance.audioSound)
                AudioSource.PlayClipAtPoint(explodeSound, new Vector3(transform.position.x, transform.position.y, -10f), 1f);
            Destroy(gameObject, 0.72f);
        }     
        else if(other.gameObject.layer == 17)
        {
            Rb.velocity = Vector2.zero;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            notTouched = false;
            anim.SetTrigger("touched");
            if(SoundManager.instance.audioSound)
                AudioSource.PlayClipAtPoint(explodeSound, new Vector3(transform.position.x, transform.position.y, -10f), 1f);
            Destroy(gameObject, 0.72f);
        }
    }

	/// <summary>
	/// Drops the z component.
	/// </summary>
	public static Vector2 toVector2(Vector3 vec3) {
		return new Vector2(vec3.x, vec3.y);
	}
}
