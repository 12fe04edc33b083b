/*
 * Handles a coin pickup. Touching the player plays a sound, adds to the global and player coin
 * counts, and refreshes and blinks the counter. After 0.4 seconds the coin moves to (-100, -100)
 * and is destroyed 1.5 seconds later.
 */
using UnityEngine;

public class collectable : MonoBehaviour {

	public AudioClip coinCollect;
	
	Animator anim;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player")
		{
			if(SoundManager.instance.audioSound)
			AudioSource.PlayClipAtPoint(coinCollect, new Vector3(transform.position.x,transform.position.y,-10),1);
			GameManager.instance.coinsCount++;
			other.gameObject.GetComponent<OruController>().collectedCoins++;
			GameManager.instance.coinsText.text = GameManager.instance.coinsCount + "";
			if(anim)
			anim.SetTrigger("collect");
			GameManager.instance.coinsText.transform.parent.Find("CoinsCount").gameObject.GetComponent<Blink>().StartBlinking();
		    Invoke("setPos", 0.4f);

		}
		
	}
	void setPos()
	{
	 transform.position = new Vector3(-100, -100, 0);		
	 Destroy(this.gameObject, 1.5f);
	}
	
}
