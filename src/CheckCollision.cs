/*
 * Starts the player's flash whenever a collider on layer 10 enters this trigger; the player is
 * looked up once in Start.
 */
using UnityEngine;

public class CheckCollision : MonoBehaviour {

	private OruController player;

	private void Start () {
		player = (OruController)FindObjectOfType (typeof(OruController));

	}

	private void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.layer == 10)
			player.flashActive = true;
		
	}
}
