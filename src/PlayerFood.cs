/*
 * Heals the player by the pickup's health value, capped at 100, plays a sound and aura, blinks the
 * health bar and heart, then removes the pickup.
 */
using UnityEngine;

public class PlayerFood : MonoBehaviour {
	private OruController player;
	public AudioClip foodCollect;
	public GameObject healthAura;
	public float health = 10f;

	// use this for initialization
	void Start () {
		player = FindObjectOfType<OruController>();
	}
	
	// when player intersects with food
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "Player"){
			if(SoundManager.instance.audioSound){
				AudioSource.PlayClipAtPoint(foodCollect, new Vector3(transform.position.x, transform.position.y, -10f), 1f);
			}
			// Without a found OruController nothing is healed and the pickup stays; with one, 95
			// health plus 10 is cut to 100.
			if(player){
				player.health += health;
				if(player.health > 100f){
					player.health = 100f;
				}
				GameObject healthAuraObj = Instantiate(healthAura, transform.position, Quaternion.identity);
				Destroy(healthAuraObj, 2f);

				/*Blink Health Bar*/
				player.gameObject.GetComponent<OruController>().BlinkHealthBar();
				player.gameObject.GetComponent<OruController>().playerHealthBar.transform.Find("heart").gameObject.GetComponent<Blink>().StartBlinking();

				Destroy(gameObject);
			}
			
		}
	}

	
}
