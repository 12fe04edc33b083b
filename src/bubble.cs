/*
 * Animates a bubble that can trap an object on layer 12. It hides that object, pauses the music,
 * points the camera at the bubble and carries the object along. A layer-13 hit bursts the bubble
 * and, if it holds something, releases it where it popped and restores camera and music.
 */
using UnityEngine;

public class bubble : MonoBehaviour {

	private Animator anim;
	private GameObject Player;
	private float delay = 0.5f;
	public AudioClip popSound;
	private CameraFollow cam;

	private bool playerBubble;


	private void Start () {
		anim = GetComponent<Animator> ();

	}

	private void FixedUpdate () {
		// Plays the compress animation every 0.5 s of physics time.
		delay -= Time.deltaTime;
		if (delay < 0) {
			anim.SetTrigger ("compress");
			delay = 0.5f;
		}

		// The captured object is inactive but still moved, so it reappears at the burst point.
		if (playerBubble)
			Player.transform.position = transform.position;
	}

	private void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.layer == 12) {
			GetComponent<AudioSource> ().Play ();
			SoundManager.instance.unPauseBool = false;
			SoundManager.instance.PauseBackgroundMusic ();
			cam = (CameraFollow)FindObjectOfType (typeof(CameraFollow));
			Player = other.gameObject;
			anim.SetTrigger ("player");
			Player.SetActive (false);
			cam.targetObject = transform;
			playerBubble = true;
		} else if (other.gameObject.layer == 13) {
			// Disabling the collider stops a second burst from later hits.
			GetComponent<BoxCollider2D> ().enabled = false;
			anim.SetTrigger ("burst");
			// The pop sound plays only for player shots (shooterValue 0); a bubble holding
			// something plays it again below.
			if (other.GetComponent<PowerController> () && other.GetComponent<PowerController> ().shooterValue == 0 && SoundManager.instance.audioSound)
				AudioSource.PlayClipAtPoint (popSound, GameManager.instance.mainCamPosition, 1.0f);

			if (playerBubble) {
				GetComponent<AudioSource> ().Pause ();
				SoundManager.instance.unPauseBool = true;
				SoundManager.instance.UnPauseBackgroundMusic ();


				Player.SetActive (true);
				Player.transform.position = transform.position;
				cam.targetObject = Player.transform;
				// The bubble is hidden at once and destroyed 2 s later.
				gameObject.SetActive (false);
				if (SoundManager.instance.audioSound)
					AudioSource.PlayClipAtPoint (popSound, GameManager.instance.mainCamPosition, 1.0f);
				Destroy (gameObject, 2.0f);

			} else
				Destroy (gameObject, 0.3f);
		}
			
	}
}
