/*
 * Each trigger entry by the player subtracts 12.5 health and starts its damage flash.
 */
using UnityEngine;

public class smilaLaser : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			other.gameObject.GetComponent<OruController>().health-=12.5f;
			other.gameObject.GetComponent<OruController>().flashActive=true;
		}
	}
}
