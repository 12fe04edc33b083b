/*
 * Keeps this object on `body`'s position every frame and destroys itself once `body` is gone.
 */
using UnityEngine;

public class bossfollow : MonoBehaviour {

	public GameObject body;
	private void Update () {
		if (body == null)
			Destroy (gameObject);
		else
			transform.position = body.transform.position;
	}
}
