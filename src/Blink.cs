/*
 * Pulses an object's local scale around its starting size with a sine wave. It pulses continuously
 * while Infinite is set; otherwise, after StartBlinking, it pulses for startTime seconds and then
 * snaps back to the original scale.
 */
using UnityEngine;

public class Blink : MonoBehaviour 
{
	public float amplitude = 0.2f;
	public float blinkSpeed = 40;
	public float startTime = 0.2f;
	public float xFactor = 1;
	public float yFactor = 1;
	
	 float x0;
	 float y0;
	
	public bool DoBlink ;
	float delay;
	 
	public bool  Infinite;
	
	public float interval;
	 
	public bool shine;
	
	void Start ()
	{
		x0 = transform.localScale.x;
		y0 = transform.localScale.y;
		
		// delay keeps the configured duration so the countdown in startTime can be refilled after
		// each blink.
		delay = startTime;
	
	}
	
	void FixedUpdate () 
	{
	  if (Infinite)
		{
		 transform.localScale = new Vector2 (x0 + (xFactor * amplitude) * Mathf.Sin(blinkSpeed * Time.time), y0 + (yFactor * amplitude) * Mathf.Sin(blinkSpeed * Time.time));
		}
		else
		{
			if (DoBlink)
			{
				if (startTime > 0)
				{
				 startTime -= Time.deltaTime;
				 transform.localScale = new Vector2 (x0 + (xFactor * amplitude) * Mathf.Sin(blinkSpeed * Time.time), y0 + (yFactor * amplitude) * Mathf.Sin(blinkSpeed * Time.time));
				}
				else
				{
				  transform.localScale = new Vector2 (x0, y0);
					DoBlink = false;
					startTime = delay;
				}
			}
		}
	}
public void StartBlinking ()
{
	DoBlink = true;
}
}
