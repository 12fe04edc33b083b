/*
 * Makes a pickup bob up and down and pulse its scale, and grants a power when the Player-tagged
 * object touches it. On contact it fills SuperPower, sets the player's powerSeq, records the
 * unlock through SaveAndLoad and removes itself. Start records the resting height and scale that
 * FixedUpdate offsets from.
 */
using UnityEngine;

public class PowerUpController : MonoBehaviour {
	public AudioClip coinCollect;
	private float y0;
	public int PowerSeq;

	private float amplitude = 0.3f;
	private float speed = 2f;
	private float delay = 0.8f;
	private float x01;
	private float y01;
	private bool blink;
	private float blinkDelay=0.3f;
	public float amplitude1 =0.2f;
	public float blinkSpeed =34f;
	// Use this for initialization
	void Start () {
		y0 = transform.position.y;
		x01 = transform.localScale.x;
		y01 = transform.localScale.y;
	}
	
	void FixedUpdate () {
		// Height swings ±0.3 around y0 at angular speed 2, so one full bob takes about 3.14 s.
		transform.position = new Vector2 (transform.position.x, y0 + amplitude * Mathf.Sin (speed * Time.time));
		// The pickup squashes and stretches for 0.3 s (width shrinks as height grows), then rests
		// for 0.8 s. When both timers run out they are refilled, so the cycle repeats about every
		// 1.1 s.
		if (blinkDelay > 0) {
			transform.localScale = new Vector2 (x01 - amplitude1 * Mathf.Sin (blinkSpeed * Time.time), y01 + amplitude1 * Mathf.Sin (blinkSpeed * Time.time));
			blinkDelay -= Time.deltaTime;
		} else {
			transform.localScale = new Vector2 (x01, y01);
			if (delay > 0)
				delay -= Time.deltaTime;
			else {
				blinkDelay=0.3f;
				delay=0.8f;
			}
		}
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			other.gameObject.GetComponent<OruController> ().SuperPower = 100f;
			// powerSeq 4 skips the animation and the snap to this position. It instead pauses the
			// music with unPauseBool cleared, so UnPauseBackgroundMusic will not resume it.
			if (PowerSeq != 4) {
				other.gameObject.GetComponent<Animator> ().SetTrigger ("powerup");
				other.gameObject.transform.position = transform.position;
			} else {
				SoundManager.instance.unPauseBool=false;
				SoundManager.instance.PauseBackgroundMusic ();
			}
			if (SoundManager.instance.audioSound) {
				AudioSource.PlayClipAtPoint (coinCollect, new Vector3 (transform.position.x, transform.position.y, -10f), 1.0f);
			}
			other.gameObject.GetComponent<OruController> ().powerSeq = PowerSeq;
			// This check runs before UnlockPower, so the notice appears only the first time this
			// power is collected.
			if(!SaveAndLoad.IsPowerUnlocked(PowerSeq))
				other.gameObject.GetComponent<OruController> ().mainCam.GetComponent<PauseScript>().showNotify("New Power Unlocked");
			SaveAndLoad.UnlockPower(PowerSeq);
			Destroy (gameObject);

		}
	}
}
