/*
 * Flashes a plant's sprite with the hit material for 0.1 s whenever a trigger on layer 13 or 18
 * enters it, then restores the default. It tracks no health.
 */
using UnityEngine;

public class BitingPlant : MonoBehaviour {

	public bool hit;
	public Material hitMaterial;
	public Material defaultMaterial;
	private SpriteRenderer EnemySprite;

	private float flashCounter = 0.1f;

	void Start () {
		EnemySprite = GetComponent<SpriteRenderer> ();
	}

	void Update () {
		if (hit) {
			if (flashCounter > 0) {
				flashCounter -= Time.deltaTime;
				EnemySprite.material = hitMaterial;
			} else {
				// The timer is reset here so the next hit gets the full 0.1 s flash.
				hit = false;
				flashCounter = 0.1f;
				EnemySprite.material = defaultMaterial;
			}
		}
	}

	private void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.layer == 13 || other.gameObject.layer == 18) {
			hit = true;
		}
	}
}
