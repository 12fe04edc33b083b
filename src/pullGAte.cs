/*
 * On the player's first entry, plays a scream clip 3.3 s later, if one is set, at the gate's
 * position with z -10; done blocks repeats.
 */
using UnityEngine;

public class pullGAte : MonoBehaviour {

	bool done = false;
	GameObject player;
	public AudioClip ScreamVoice;
	

	void OnTriggerEnter2D(Collider2D other){

		if(other.gameObject.tag == "Player" && !done)
		{
			done = true;
			
			player = other.gameObject;
			Invoke("PullIn", 3.3f);
			
		}
	}
	void PullIn(){
		if(ScreamVoice){
			AudioSource.PlayClipAtPoint(ScreamVoice, new Vector3(transform.position.x, transform.position.y, -10f), 1f);
		}
		
	}

}
