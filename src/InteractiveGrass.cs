/*
 * Grass that sways when a Player-tagged object, or an "enemy"-tagged object with a PigEnemy,
 * enters its trigger. It plays "left" when that object is to its right, and "right" otherwise,
 * including when it is level with it.
 */
using UnityEngine;

public class InteractiveGrass : MonoBehaviour
{
    private Animator anim;
    public AudioClip grassSound;
    private float vol;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            if(other.gameObject.transform.position.x > transform.position.x)
            {
                anim.SetTrigger("left");
            }
            else
            {
                anim.SetTrigger("right");
            }
        }
        else if(other.gameObject.tag == "enemy"  &&  other.gameObject.GetComponent<PigEnemy>())
        {
            if(other.gameObject.transform.position.x > transform.position.x)
            {
                anim.SetTrigger("left");
            }
            else
            {
                anim.SetTrigger("right");
            }
        }
    }
}
