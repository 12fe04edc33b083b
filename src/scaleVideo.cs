/*
 * Sizes the video rect from its own width to suit the screen's shape, taking 1.7778 as the 16:9
 * ratio.
 */
using UnityEngine;

public class scaleVideo : MonoBehaviour
{
    void Start()
    {
        float width = Screen.width;
		float height = width/1.7778f;

		// True on screens wider than 16:9: 2340 by 1080 gives 1316, above 1080, so width shrinks
		// by 1.2 and height becomes the original width over 2.111.
		if(height > Screen.height){
			height = Screen.height;
			GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x/1.2f, GetComponent<RectTransform>().sizeDelta.x/2.111f);
		}else{
			GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, GetComponent<RectTransform>().sizeDelta.x/1.778f);
		}

    }

}
