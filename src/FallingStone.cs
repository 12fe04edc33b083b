/*
 * A stone that is released once the player comes near its starting point, and that bursts on its
 * first qualifying trigger contact. A layer 8 contact plays a sound, shakes the camera and spawns
 * dust clouds and crumble particles. A layer 12 contact shakes the camera and takes 25 health from
 * that object's OruController, with a hit flash. Either way the stone moves to the origin and is
 * destroyed 3 s later.
 */
using UnityEngine;

public class FallingStone : MonoBehaviour
{
    public GameObject Player;
    public GameObject mainCam;
    public GameObject dust;
    public GameObject crumbleParticles;
    private AudioSource audioSource;
    public AudioClip stoneSound;
    Vector3 pos;
    bool burst = false;

	void Start () 
    {
		pos = transform.position;		
	}
	
    void Update()
    {
        // Uses the saved start position, not the current one. The player must be within 1 unit
        // sideways and no more than 4 units below or 1 above that point; for example, a player 3
        // units under the stone releases it.
        if(Mathf.Abs(Player.transform.position.x - pos.x) <= 1f)
            if(pos.y - Player.transform.position.y <= 4f)
                if(pos.y - Player.transform.position.y >= -1f)
                    GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // burst makes only the first qualifying contact count.
        if(!burst)
        {
            if(other.gameObject.layer == 8)
            {
                burst = true;
                if(SoundManager.instance.audioSound)
                {
                    // The AudioSource is added to the stone itself, so the 3 s destroy delay gives
                    // the clip time to play.
                    audioSource = gameObject.AddComponent<AudioSource>();
                    audioSource.clip = stoneSound;
                    audioSource.loop = false;
                    audioSource.volume = 1f;
                    audioSource.Play();
                }
                mainCam.GetComponent<CameraFollow>().shake = true;
                Vector3 temp = transform.position;

                // The dust clouds spawn 0.5 units to each side and 0.5 below, and last 0.25 s.
                GameObject rightDust = Instantiate(dust, new Vector2(temp.x+0.5f, temp.y-0.5f), Quaternion.identity);
                GameObject leftDust = Instantiate(dust, new Vector2(temp.x-0.5f, temp.y-0.5f), Quaternion.identity);
                
                GameObject particles = Instantiate(crumbleParticles, transform.position, Quaternion.identity);
                Destroy(particles, 2f);
                
                // The left dust cloud is turned 180 degrees to face the other way.
                Vector3 rot = leftDust.transform.eulerAngles;
                rot.y = 180;
                leftDust.transform.eulerAngles = rot;
                Destroy(rightDust, 0.25f);
                Destroy(leftDust, 0.25f);

                // Moving the stone to the origin takes it away from the impact point while it
                // waits out the destroy delay.
                transform.position = Vector3.zero;
                

                Destroy(gameObject, 3f);
            }
            else if (other.gameObject.layer == 12)
            {
                burst = true;
                if(SoundManager.instance.audioSound)
                {
                    audioSource = gameObject.AddComponent<AudioSource>();
                    audioSource.clip = stoneSound;
                    audioSource.loop = false;
                    audioSource.volume = 1f;
                    audioSource.Play();
                }
                mainCam.GetComponent<CameraFollow>().shake = true;
				// A layer 12 object is expected to carry an OruController here.
				other.gameObject.GetComponent<OruController>().flashActive = true;
				other.gameObject.GetComponent<OruController>().health -= 25f;

                GameObject particles = Instantiate(crumbleParticles, transform.position, Quaternion.identity);
                Destroy(particles, 2f);
                
                transform.position = Vector3.zero;

                Destroy(gameObject, 3f);
            }
        }
    }
}
