using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player: walks by the control buttons, flashes when hurt, shows its health on the health bar
/// and comes back at the last checkpoint when revived.
/// </summary>
public class OruController : MonoBehaviour {

	public float health = 100f;
	// An x of -1 means no checkpoint has been reached yet.
	public Vector3 checkpointPos = new Vector3 (-1, 0, 0);
	public int powerSeq = 1;
	public float SuperPower;
	public int killedEnemies, killingPoints, collectedCoins;
	public GameObject mainCam;
	public GameObject playerHealthBar;
	public float speed = 5f;

	// Whatever hurts the player sets flashActive; the hit material shows for flashCounter seconds.
	public bool flashActive;
	public Material hitMaterial;
	public Material defaultMaterial;
	private float flashCounter = 0.2f;
	private SpriteRenderer PlayerSprite;

	private Rigidbody2D Rb;
	private int moveDirection;

	void Start () {
		Rb = GetComponent<Rigidbody2D> ();
		PlayerSprite = GetComponent<SpriteRenderer> ();
	}

	void FixedUpdate () {
		playerHealthBar.GetComponent<Slider> ().value = health;
		if (health > 0)
			Rb.velocity = new Vector2 (moveDirection * speed, Rb.velocity.y);
		else
			Rb.velocity = Vector2.zero;

		if (flashActive) {
			if (flashCounter > 0) {
				flashCounter -= Time.deltaTime;
				PlayerSprite.material = hitMaterial;
			} else {
				flashActive = false;
				flashCounter = 0.2f;
				PlayerSprite.material = defaultMaterial;
			}
		}
	}

	/// <summary>
	/// -1 walks left, 1 right and 0 stops; the control buttons call it.
	/// </summary>
	public void StartMoving (int direction) {
		moveDirection = direction;
	}

	public void RevivePlayer () {
		health = 100f;
		transform.position = checkpointPos;
		GameManager.instance.revived = true;
	}

	public void BlinkHealthBar () {
		playerHealthBar.GetComponent<Blink> ().StartBlinking ();
	}
}
