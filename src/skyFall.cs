/*
 * Kills the player by setting health to -1, and destroys any other entering object except falling
 * ground blocks, counting enemy-tagged ones in the player's killedEnemies.
 */
using UnityEngine;

public class skyFall : MonoBehaviour {
	public float restartLevelDelay = 1f;
	public AudioClip death;
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player") {
			if (SoundManager.instance.audioSound)
				AudioSource.PlayClipAtPoint (death, GameManager.instance.mainCamPosition, 1.0f);
			if (other.gameObject.GetComponent<OruController> ()) {
				other.gameObject.GetComponent<OruController> ().health = -1;}
		} else if (!other.gameObject.GetComponent<FallingGroundBlock> ()) {
			if (other.gameObject.tag == "enemy")
				FindObjectOfType<OruController> ().killedEnemies++;
			Destroy (other.gameObject);
		}
	}
}
