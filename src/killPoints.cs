/*
 * A floating score popup. It shows "+points" on its child TextMesh, drawn on the parent's sorting
 * layer. It rises 0.1 per physics step for 0.35 s, stays put, and is destroyed after 0.6 s.
 */
using UnityEngine;

public class killPoints : MonoBehaviour
{
	Vector3 startPos;
	public int points;
	TextMesh text;

	float delay;

    void Start()
    {
        transform.GetChild(0).GetComponent<Renderer>().sortingLayerID = gameObject.GetComponent<Renderer>().sortingLayerID;
		startPos = transform.position;
		text = transform.GetChild(0).GetComponent<TextMesh>();
		text.text = "+" + points;
    }

    void FixedUpdate()
    {
        delay += Time.deltaTime;
		// startPos keeps rising, but it is only copied to the position while delay is under 0.35,
		// so the popup stops moving after that.
		startPos.y += 0.1f;
		if(delay > 0.6f)
			Destroy(gameObject);
		else if(delay < 0.35f)
			transform.position = new Vector3(startPos.x, startPos.y, startPos.z);
	}
}
