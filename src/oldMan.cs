/*
 * Hides its first child at start, then on the player's first trigger entry shows it and starts
 * this dialogue; count blocks later entries.
 */
using UnityEngine;

public class oldMan : MonoBehaviour {

	public Dialogue dialogue;
	private int count;

	// Use this for initialization
	void Start () {
		transform.GetChild(0).gameObject.SetActive(false);
		count=0;
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.tag=="Player" && count==0){
			count++;
			transform.GetChild(0).gameObject.SetActive(true);
			transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
			FindObjectOfType<DialogueManager>().StartDialogue(dialogue);
		}
	}
}
