/*
 * Tells the parent BatEnemy to dodge when a layer-13 projectile not marked as enemy fire
 * (shooterValue not 1) enters this trigger. Its own y becomes the centre of the bob; the bob runs
 * only if the parent's canDodge is set.
 */
using UnityEngine;

public class bulletDetector : MonoBehaviour {

	private void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.layer == 13 && other.gameObject.GetComponent<PowerController> () && other.gameObject.GetComponent<PowerController> ().shooterValue != 1) {
			transform.parent.gameObject.GetComponent<BatEnemy> ().dodge = true;
			transform.parent.gameObject.GetComponent<BatEnemy> ().dir = Random.Range (0, 1);
			transform.parent.gameObject.GetComponent<BatEnemy> ().y0 = transform.position.y;
		}
	}
}
