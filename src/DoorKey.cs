/*
 * A key pickup. When a Player-tagged object touches it, it plays a sound and hides itself by
 * clearing the sprite's alpha, turning off its first child and disabling its collider. A multi-key
 * adds one to keysCount on the MultiKeyDoor-tagged object and stays in the scene, hidden. A single
 * key waits 1.5 s, then opens the door-tagged object, disables that door's collider and destroys
 * itself.
 */
using UnityEngine;

public class DoorKey : MonoBehaviour
{
    GameObject door;
    public bool multiKey = false;

    public AudioClip keyCollectSound;
    public AudioClip doorOpenSound;

	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Player")
        {
            if(SoundManager.instance.audioSound)
                AudioSource.PlayClipAtPoint(keyCollectSound, GameManager.instance.mainCamPosition, 1f);
            if(multiKey)
            {
                door = GameObject.FindGameObjectWithTag("MultiKeyDoor");
                door.GetComponent<multiKeyDoor>().keysCount++;
            }
            else
                Invoke("DoorOpen", 1.5f);
            gameObject.GetComponent<SpriteRenderer>().color = new Color(255.0f, 255.0f, 255.0f, 0.0f);
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            // With the collider off, the same key cannot be collected twice.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
	}

    void DoorOpen()
    {
        door = GameObject.FindGameObjectWithTag("door");
        Animator anim = door.GetComponent<Animator>();
        anim.SetTrigger("open");
        // The door's collider is disabled so the player can pass through the opened door.
        door.GetComponent<BoxCollider2D>().enabled = false;
        if(SoundManager.instance.audioSound)
            AudioSource.PlayClipAtPoint(doorOpenSound, GameManager.instance.mainCamPosition, 1f);
        Destroy(gameObject);
    }
    
}
