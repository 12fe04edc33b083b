/*
 * Oscillates a platform around its start position with a sine wave, and parents layer-12 objects
 * to it while they touch it so they ride along.
 */
using UnityEngine;

public class movingPlatform : MonoBehaviour {
	private float y0,x0;
	public bool vertical,horizontal,circle;
	public float amplitude=0.3f,range=0.3f,speed=2.0f;

	// Use this for initialization
	void Start () {
		y0=transform.position.y;
		x0=transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {
		// horizontal is tested in a separate if, so vertical and horizontal can combine. circle
		// runs only when horizontal is off and traces an ellipse, with sine on y and cosine on x.
		if(vertical){
			transform.position=new Vector2(transform.position.x,
			                                                               y0+amplitude*Mathf.Sin(speed*Time.time));
		}if(horizontal){
			transform.position=new Vector2(x0+range*Mathf.Sin(speed*Time.time),transform.position.y);
		 }else if(circle){
			transform.position=new Vector2(transform.position.x,
			                               y0+amplitude*Mathf.Sin(speed*Time.time));
			transform.position=new Vector2(x0+range*Mathf.Cos(speed*Time.time),transform.position.y);
		}
	}



	void OnCollisionStay2D(Collision2D other){
		if (other.gameObject.layer == 12) {
			other.gameObject.transform.parent=transform;
		}
	}
	
	void OnCollisionExit2D(Collision2D other){
		if (other.gameObject.layer == 12) {
			other.gameObject.transform.parent=null;
		}
	}


}
