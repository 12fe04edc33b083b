/*
 * While `startBlink` is set, pulses a button's scale and the alpha of its normal colour with sine
 * waves. StopBlinking ends this and restores the saved scale and a fixed alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlButtonBlink : MonoBehaviour {

	public bool startBlink;
	private Vector3 size;
	public float amplitude = 0.02f;
	public float speed = 4.0f;

	public Color newColor;

	public ColorBlock CB;

	public bool powerButton;

		
	/// <summary>
	/// The colour block and base scale must be captured before any blinking or stopping uses them.
	/// </summary>
	private void Start () {
		CB = GetComponent<Button> ().colors;
		size = transform.localScale;
	}

	private void Update () {
		if (startBlink) {
			transform.localScale = new Vector3 (size.x + amplitude * Mathf.Sin (speed * Time.time), size.y + amplitude * Mathf.Sin (speed * Time.time), size.z);

			if (powerButton) {
				// The power button pulses alpha with amplitude 1, against 0.4 for other buttons.
				CB.normalColor = new Color (255, 255, 255, 0.8f + 1f * Mathf.Sin (8f * Time.time));

			}
			else {
				CB.normalColor = new Color (255, 255, 255, 0.8f + 0.4f * Mathf.Sin (8f * Time.time));
			}

			// ColorBlock is a struct, so edits to CB take effect only when assigned back to the
			// button.
			GetComponent<Button> ().colors = CB;
		}
	}

	public void StopBlinking () {
		if (startBlink) {
			startBlink = false;
			if (powerButton)
				CB.normalColor = new Color (255, 255, 255, 0.92f);
			else
				CB.normalColor = new Color (255, 255, 255, 0.235f);
			
			GetComponent<Button> ().colors = CB;
			transform.localScale = size;
		}
	}
}
