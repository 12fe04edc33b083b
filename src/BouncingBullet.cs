/*
 * Runs a projectile that lives at most 3 s and clamps each velocity axis to ±4 every physics step.
 * On touching the player it stops, takes 17 health, starts the player's flash, plays its hit
 * animation and is destroyed 0.3 s later.
 */
using UnityEngine;

public class BouncingBullet : MonoBehaviour {

	private Rigidbody2D Rb;
	public AudioClip hit;
	private Animator anim;
	private Vector3 currRot;
	private CircleCollider2D CC;

	private float maxSpeed = 4;

	private void Start () {
		Rb = GetComponent<Rigidbody2D> ();
		CC = GetComponent<CircleCollider2D> ();
		anim = GetComponent<Animator> ();

		currRot = transform.eulerAngles;
		Destroy (gameObject, 3);
	}


	private void FixedUpdate () {
		if (Rb.velocity.x > maxSpeed)
			Rb.velocity = new Vector2 (maxSpeed, Rb.velocity.y);
		else if (Rb.velocity.x < -maxSpeed)
			Rb.velocity = new Vector2 (-maxSpeed, Rb.velocity.y);


		// Each axis is clamped on its own, so a diagonal speed can reach about 5.66 (4·√2).
		if (Rb.velocity.y > maxSpeed)
			Rb.velocity = new Vector2 (Rb.velocity.x, maxSpeed);
		else if (Rb.velocity.y < -maxSpeed)
			Rb.velocity = new Vector2 (Rb.velocity.x, -maxSpeed);
	}


	private void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "Player") {
			Rb.velocity = Vector2.zero;
			// Removing the collider stops a second hit during the 0.3 s animation.
			Destroy (CC);
			other.gameObject.GetComponent<OruController> ().flashActive = true;
			other.gameObject.GetComponent<OruController> ().health -= 17f;
			gameObject.GetComponent<Rigidbody2D> ().isKinematic = true; 
			if (SoundManager.instance.audioSound)
				AudioSource.PlayClipAtPoint (hit, new Vector3(transform.position.x, transform.position.y, -10), 1);

			anim.SetTrigger ("hit");
			Destroy (gameObject, 0.3f);
		}
	}
}
