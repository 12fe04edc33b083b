using UnityEngine;

/// <summary>
/// Stone that drops when the player is within 1 unit across and from 1 below to 4 above its start
/// point.
/// </summary>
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
        if(Mathf.Abs(Player.transform.position.x - pos.x) <= 1f)
            if(pos.y - Player.transform.position.y <= 4f)
                if(pos.y - Player.transform.position.y >= -1f)
                    GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // burst keeps a stone from hitting twice while it waits to be destroyed.
        if(!burst)
        {
            if(other.gameObject.layer == 8)
            {
                burst = true;
                if(SoundManager.instance.audioSound)
                {
                    // The sound is played from a source added to the stone itself, so it lasts
                    // until the stone is destroyed 3 s later.
                    audioSource = gameObject.AddComponent<AudioSource>();
                    audioSource.clip = stoneSound;
                    audioSource.loop = false;
                    audioSource.volume = 1f;
                    audioSource.Play();
                }
                mainCam.GetComponent<CameraFollow>().shake = true;
                Vector3 temp = transform.position;

                GameObject f = Instantiate(dust, new Vector2(temp.x+0.5f, temp.y-0.5f), Quaternion.identity);
                GameObject b = Instantiate(dust, new Vector2(temp.x-0.5f, temp.y-0.5f), Quaternion.identity);
                
                GameObject p = Instantiate(crumbleParticles, transform.position, Quaternion.identity);
                Destroy(p, 2f);
                
                // The second dust cloud is turned 180 degrees to face the other way.
                Vector3 scaler = b.transform.eulerAngles;
                scaler.y = 180;
                b.transform.eulerAngles = scaler;
                Destroy(f, 0.25f);
                Destroy(b, 0.25f);

                // Moved to the origin instead of destroyed at once, so the sound can finish over
                // the 3 s delay.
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
				// Hitting the player takes 25 health and starts the hit flash.
				other.gameObject.GetComponent<OruController>().flashActive = true;
				other.gameObject.GetComponent<OruController>().health -= 25f;

                GameObject p = Instantiate(crumbleParticles, transform.position, Quaternion.identity);
                Destroy(p, 2f);
                
                transform.position = Vector3.zero;

                Destroy(gameObject, 3f);
            }
        }
    }
}
