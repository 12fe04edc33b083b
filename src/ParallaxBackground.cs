using UnityEngine;

/// <summary>
/// Scrolls the texture horizontally over time; the texture needs wrap mode repeat to tile.
/// </summary>
public class ParallaxBackground : MonoBehaviour {

	public float speed=0.1f;
	GameObject player;
	private Vector2 offset;
	private Material material;
	// Use this for initialization
	void Start () {
		material=GetComponent<Renderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
		offset = new Vector2(Time.time * speed, 0);
		// Accessing material here returns the same instance cached in Start.
		GetComponent<Renderer>().material.mainTextureOffset = offset;
	}
}
