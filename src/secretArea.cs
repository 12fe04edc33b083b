/*
 * Shows a "Secret Area!" notice the first time the Player-tagged object enters this trigger, and
 * ignores later entries.
 */
using UnityEngine;
using UnityEngine.UI;
public class secretArea : MonoBehaviour {
	private bool showed;
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player" && !showed) {
			showed=true;
			other.gameObject.GetComponent<OruController> ().mainCam.GetComponent<PauseScript> ().showNotify("Secret Area!");
		}
	}
}
