/*
 * Moves the player's respawn position here on every entry by a Player-tagged object. The `reached`
 * flag limits the "Checkpoint!" notification to the first entry.
 */
using UnityEngine;

public class checkpoint : MonoBehaviour {


	private bool reached;

	private void OnTriggerEnter2D (Collider2D other) {
		if (other.tag == "Player") {
			other.GetComponent<OruController> ().checkpointPos = transform.position;
			// show notify
			if (!reached) {
				other.gameObject.GetComponent<OruController>().mainCam.GetComponent<PauseScript>().showNotify("Checkpoint!");
				reached = true;
			}
		}

	}
}
