/*
 * Makes a blade hurt the player. On contact with a living Player-tagged object it spawns blood for
 * 1 s and knocks the player back. It also starts the player's flash, takes 10 health and briefly
 * shows the blade's own hit material.
 */
using UnityEngine;

public class Blade : MonoBehaviour {

	public GameObject bloodParticles;
	public AudioClip chopSpund;

	public Material hitMaterial;
	public Material defaultMaterial;
	private SpriteRenderer bladeSprite;
	private bool hit;

	private float delay = 0.1f;

	private void Start () {
		bladeSprite = GetComponent<SpriteRenderer> ();
	}


	private void Update () {
		if (hit) {
			delay -= Time.deltaTime;
			bladeSprite.material = hitMaterial;

			// The blade's flash ends after 0.1 s; Update shows the default material again on the
			// next frame.
			if (delay < 0) {
				hit = false;
				delay = 0.1f;
			}
		} else
			bladeSprite.material = defaultMaterial;
	}

	private void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "Player" && other.gameObject.GetComponent<OruController>().health > 0) {
			hit = true;
			// The knockback is always up and to the left, (-12, 12), whichever side the player
			// touches from.
			int bloodyDir = -1;
			GameObject bloodyClone = Instantiate(bloodParticles, other.gameObject.transform.position, other.gameObject.transform.rotation);
			Destroy (bloodyClone, 1);

			other.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (12 * bloodyDir, 12f);
			other.gameObject.GetComponent<OruController> ().flashActive = true;
			other.gameObject.GetComponent<OruController> ().health -= 10f;
			if (SoundManager.instance.audioSound)
				AudioSource.PlayClipAtPoint (chopSpund, GameManager.instance.mainCamPosition, 1.0f);
		}
	}
}
