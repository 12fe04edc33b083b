/*
 * Reacts when this object's trigger touches another collider, choosing a response by the other
 * object's physics layer and by shooterValue. A matching hit stops its Rigidbody2D, plays the hit
 * sound if sound is on, fires the "hit" animator trigger and schedules its own destruction. Layer
 * 12 hits with shooterValue 1 also take 20 health from the touched OruController.
 */
using UnityEngine;

public class PowerController : MonoBehaviour {
	public AudioClip hit;
	public float hitForce = 10f;
	private Rigidbody2D Rb;
	public int shooterValue;
	private Animator anim;
	private Vector3 currRot;
	public int powerSeq;
	public bool boss;
	// Use this for initialization
	void Start () {
		Rb = gameObject.GetComponent<Rigidbody2D> ();
		anim = GetComponent<Animator> ();
		currRot = transform.eulerAngles;
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		// When boss is true, layer 8 and 14 contacts are ignored and the object keeps moving.
		if(other.gameObject.layer==8 || other.gameObject.layer==14){
			if(!boss){
				if(Rb){
					Rb.velocity=Vector2.zero;
				}
				if(SoundManager.instance.audioSound)
					AudioSource.PlayClipAtPoint(hit,new Vector3(transform.position.x,transform.position.y,-10f),1.0f);
				if(anim)
					anim.SetTrigger("hit");
				// The destruction delay depends on powerSeq: 3 waits 0.5 s, 10 waits 0.25 s, and
				// any other value waits 0.1 s.
				if(powerSeq==3){
					Destroy(gameObject,0.5f);
				}else if(powerSeq==10)
					Destroy(gameObject,0.25f);
				else
					Destroy(gameObject,0.1f);
			}
		}else if(other.gameObject.layer==10 && shooterValue==0){
			if(SoundManager.instance.audioSound)
				AudioSource.PlayClipAtPoint(hit,new Vector3(transform.position.x,transform.position.y,-10f),1.0f);
			if(Rb)
				Rb.velocity=Vector2.zero;
			anim.SetTrigger("hit");
			if(powerSeq==3){
				Destroy(gameObject,0.5f);
			}else
				Destroy(gameObject,0.1f);
		}else if(other.gameObject.layer==12 && shooterValue==1){
			// A target whose own powerSeq is 4 takes no damage or flash, but this object still
			// stops and is destroyed.
			if(other.gameObject.GetComponent<OruController>().powerSeq!=4){
				other.gameObject.GetComponent<OruController>().health-=20;
				other.gameObject.GetComponent<OruController>().flashActive=true;
			}
			if(Rb)
				Rb.velocity=Vector2.zero;
			if(anim)
				anim.SetTrigger("hit");
			if(powerSeq==10)
				Destroy(gameObject,0.25f);
			else
				Destroy(gameObject,0.1f);
			if(SoundManager.instance.audioSound)
				AudioSource.PlayClipAtPoint(hit,new Vector3(transform.position.x,transform.position.y,-10f),1.0f);
		}else if(other.gameObject.layer==16){
			Rb.velocity=Vector2.zero;
			anim.SetTrigger("hit");
			Destroy(gameObject,0.1f);
		}
	}
}
