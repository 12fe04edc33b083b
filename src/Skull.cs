/*
 * Responds when a layer-12 object carrying OruController touches it. If block is set, it spawns an
 * explosion 0.4 units above itself and subtracts 10 health. Otherwise it sets health to -1, shows
 * a reaction 1 unit up and moves itself to the world origin for 8 s.
 */
using UnityEngine;

public class Skull : MonoBehaviour {
	public bool block;
	public GameObject reaction;
	public GameObject explosion;
	public AudioClip evilLaughSound;
	public AudioClip explodeSound;
	private Vector3 startPos;
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 12) {
			Vector2 pos=transform.position;
			if(block){
					pos.y+=0.4f;
				GameObject exp=Instantiate(explosion,pos,transform.rotation);
				Destroy(exp,1.0f);
				other.gameObject.GetComponent<OruController>().flashActive=true;
				other.gameObject.GetComponent<OruController>().health-=10f;
				if (SoundManager.instance.audioSound)
					AudioSource.PlayClipAtPoint (explodeSound, GameManager.instance.mainCamPosition, 1.0f);
			}else{
				other.gameObject.GetComponent<OruController>().health=-1f;
				pos.y+=1;
				GameObject exp=Instantiate(reaction,pos,Quaternion.identity);
				Destroy(exp,1.0f);
				if (SoundManager.instance.audioSound)
					AudioSource.PlayClipAtPoint (evilLaughSound, GameManager.instance.mainCamPosition, 1.0f);
				startPos=transform.position;
				transform.position=Vector3.zero;
				// Invoke finds SetPos by name, so renaming that method breaks the return to
				// startPos.
				Invoke("SetPos",8.0f);
			}
		}
	}
	void SetPos(){
		transform.position=startPos;
	}
}
