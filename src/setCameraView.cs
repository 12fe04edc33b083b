/*
 * While the player is within 7 units of this object on both axes and enemyAlive is true, it takes
 * the camera from CameraFollow, eases it toward pos and sets its orthographic size. Otherwise it
 * hands control back.
 */
using UnityEngine;

public class setCameraView : MonoBehaviour {
	public GameObject player;
	public GameObject camera;
	public Vector3 pos;
	public bool enemyAlive=true;
	public float orthographicSize=4.2f;
	// Update is called once per frame
	void Update () {
		if (Mathf.Abs (transform.position.x - player.transform.position.x) < 7) {
			if(Mathf.Abs (transform.position.y - player.transform.position.y) < 7 && enemyAlive){
				camera.GetComponent<CameraFollow>().follow=false;
				if(camera.transform.position!=pos){
					// Each frame covers a deltaTime fraction of the remaining distance; at 50 fps,
					// a 10-unit gap shrinks by 0.2 units in the first frame.
					Vector3 vec =Vector3.Lerp(camera.transform.position,pos,1f*Time.deltaTime);
					camera.transform.position=vec;
				}
				camera.GetComponent<Camera>().orthographicSize=orthographicSize;
			}else{
				camera.GetComponent<CameraFollow>().follow=true;
			}
		}else{
			camera.GetComponent<CameraFollow>().follow=true;
		}
	}
}
