/*
 * Fades a black Curtain image from opaque to clear, holds it clear for 1.2 s, then fades back to
 * opaque and loads scene 1 through GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadingScreen : MonoBehaviour
{
    Image BlackMask;
    GameObject curtain;
    bool fade;
    float delay = 1.2f;
    float alpha = 1;
    void Start()
    {
        fade = false;
        curtain = gameObject.transform.Find("Curtain").gameObject;
		BlackMask = curtain.GetComponent<Image>();
		BlackMask.color = new Color(0f, 0f, 0f, 1f);
    }

    void Update()
    {
        if(fade)
        {
            // Alpha moves 0.01 per frame rather than per second, so each fade takes about 100
            // frames whatever the frame rate.
            alpha += 0.01f;
	    	BlackMask.color = new Color(0f, 0f, 0f, alpha);
            if(alpha >= 1.0f)
                GameManager.instance.LoadTheScene(1);
        }
        else
        {
            alpha -= 0.01f;
            if(alpha < 0.0f)
            {
                // The hold timer only runs once alpha has dropped below zero.
                delay -= Time.deltaTime;
                if(delay < 0.0f)
                    fade = true;
                else
	    		    BlackMask.color = new Color(0f, 0f, 0f, 0f);
            }
            else
	    	    BlackMask.color = new Color(0f, 0f, 0f, alpha);
        }
    }
}
