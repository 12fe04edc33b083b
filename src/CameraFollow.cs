using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	/// <summary>The time constant for the camera movement.</summary>
  
	public float smoothTimeX;
	/// <summary>The target object the camera will follow.</summary>
	public Transform targetObject;
	
	/// <summary>Trigger the shake behaviour if true.</summary>
	public bool shake;
	private float originalSize; 
	/// <summary>The propeties of the shake behaviour.</summary>
	public float shakeAmt = 0.05f, shakeLength = 0.5f;

	
	/// <summary> zoom out to show the full level </summary>
	public bool zoomOut;
	private float zoomFactor = 1.4f; 
	private float zoomSpeed = 0.5f; 
	private float delay = 0.7f;
	
	public bool playerDead;

	private Vector3 offset = Vector3.zero;
	public bool follow = true;
	
		private Camera cam;
	
	/// <summary>Used to shake the position of the camera during the shake behaviour.</summary>
	private Vector3 camPos;
	
	/// <summary>The velocity of the camera over time.</summary>
	private Vector3 velocity = Vector3.zero;
	
	/// <summary>The speed of the camera.</summary>
	private float speed = 4.5f;

	// Use this for initialization
	void Start ()
	{
	cam = GetComponent<Camera>();
	originalSize = cam.orthographicSize; 
	playerDead = false;
	}
	void FixedUpdate ()
	{
		GameManager.instance.mainCamPosition = this.gameObject.transform.position;
		
		if (targetObject != null && !playerDead)
		{
			if(shake)
		{
		// Starting the shake every physics step while shake is true stacks repeating invokes until
		// StopShake clears the flag and cancels them all.
		InvokeRepeating("DoShake", 0, 0.01f);
		Invoke("StopShake", shakeLength);
		}
		else if (follow)
		{
			Vector3 targetPos = targetObject.position;
			
			// Keeps the camera's own depth so the lerp only moves it in x and y.
			targetPos.z = transform.position.z;
			
						
			// Lerp factor 4 * deltaTime moves a fixed fraction of the remaining gap per step, e.g.
			// 4 * 0.02 = 8% at a 50 Hz fixed step, so it eases in and never quite lands.
			Vector3 SmoothPos = Vector3.Lerp(transform.position, targetPos, 4f* Time.deltaTime);
			transform.position= SmoothPos;                               
		
		}
		if (follow)
		{
		    if (zoomOut)
			{
			delay = 0.7f;
			float size= originalSize * zoomFactor;
			if (size != cam.orthographicSize)
				cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, size, Time.deltaTime * zoomSpeed);
			}
			else
			{
				// After zoomOut is cleared, waits 0.7 s before easing back to the size recorded in
				// Start.
				delay -= Time.deltaTime;
				if (delay < 0)
				{
					float size = originalSize;
					if (size != cam.orthographicSize)
						cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, size, Time.deltaTime * zoomSpeed);
					else
					{
						delay = 0.7f;					
					}
				}
			}
		}
		}
}
	private void DoShake()
	{
		camPos= transform.position;
		
		// Random.value in [0,1] maps to an offset in [-shakeAmt, shakeAmt].
		float offsetX = (Random.value * shakeAmt * 2) - shakeAmt;
		float offsetY = (Random.value * shakeAmt * 2) - shakeAmt;
		camPos.x += offsetX;
		camPos.y += offsetY;
		
		transform.position= camPos;
	}
	/// <summary>Resets the shake values to their defaults.</summary>
	private void StopShake()
	{
		CancelInvoke("DoShake");
		shake = false;
	}
	
}
