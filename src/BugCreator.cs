/*
 * Spawns a bug 0.3 units to its right while the player is within 7 units on both axes. Start
 * zeroes the timer, so the first bug appears on the first frame in range, and then one every
 * `time` seconds. The timer pauses while the player is out of range.
 */
using UnityEngine;

public class BugCreator : MonoBehaviour {

	public GameObject bug;
	public GameObject Player;

	public float time = 3f;
	private float delay = 1.0f;

	private void Start () {
		delay = 0f;
	}

	void Update () {
		if (Mathf.Abs (transform.position.x - Player.transform.position.x) < 7f) {
			if (Mathf.Abs (transform.position.y - Player.transform.position.y) < 7f) {
				delay -= Time.deltaTime;
				Vector2 newPos = transform.position;
				newPos.x += 0.3f;
				if (delay < 0) {
					Instantiate (bug, newPos, Quaternion.identity);
					delay = time;
				}
			}
		}
	}
}
