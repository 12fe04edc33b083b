/*
 * Every 3 s of physics time, spawns a bubble here and gives it an upward impulse of 2.
 */
using UnityEngine;

public class BubbleCreator : MonoBehaviour {

	public GameObject bubbleClone; 
	public float delay = 3.0f;

	private void FixedUpdate () {
		delay -= Time.deltaTime;

		if(delay < 0) {
			GameObject bubblyClone = Instantiate (bubbleClone, transform.position, transform.rotation);
			bubblyClone.GetComponent<Rigidbody2D> ().AddForce (Vector2.up * 2f, ForceMode2D.Impulse);
			delay = 3.0f;
		}
	}
}
