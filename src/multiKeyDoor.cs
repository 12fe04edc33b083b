/*
 * Opens the door once keysCount equals keys by firing the open animation, disabling its collider
 * and playing a sound when audio is on; open stops this from repeating.
 */
using UnityEngine;

public class multiKeyDoor : MonoBehaviour {
	public int keys=3;
	public int keysCount;
	public AudioClip doorOpenSound;
	private Animator anim;
	private bool open;
	
	// Use this for initialization
	void Start () {
		anim=GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(keysCount==keys && !open){
			open=true;
			anim.SetTrigger("open");
			GetComponent<BoxCollider2D>().enabled=false;
			if (SoundManager.instance.audioSound) {
				AudioSource.PlayClipAtPoint(doorOpenSound,GameManager.instance.mainCamPosition,1f);
			}
		}
	}
}
