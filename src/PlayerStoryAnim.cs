/*
 * Once activePlayer is set, holds the body kinematic and still during the PlayerPowerup animation
 * state and hands it back to physics otherwise.
 */
using UnityEngine;

public class PlayerStoryAnim : MonoBehaviour
{
	private Animator anim;
	private Rigidbody2D Rb;
	public bool activePlayer;
	
	void Start () {
		anim = GetComponent<Animator>();
		Rb = GetComponent<Rigidbody2D>();
	}
	
	void Update () {

		if(activePlayer){
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("PlayerPowerup")){
				Rb.isKinematic = true;
				Rb.velocity = Vector3.zero;
			}else{
				Rb.isKinematic = false;
			}
		}
	}
}
