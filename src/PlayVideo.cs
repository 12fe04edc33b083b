/*
 * Plays an intro video with the player frozen, then hides the video's parent and hands control to
 * PlayerStoryAnim when playback ends, or skips straight to scene 2.
 */
using UnityEngine.Video;
using UnityEngine;

public class PlayVideo : MonoBehaviour
{

	bool inCountDown = false;
	VideoPlayer vp;
	/// <summary>
	/// Latches once playback begins, so the not-yet-playing state at start isn't taken as the end.
	/// </summary>
	bool startedPlaying = false;
	public GameObject player;


    // Start is called before the first frame update
    void Start()
    {	
		if(player){
			player.GetComponent<Rigidbody2D>().isKinematic = true;
			
		}
		inCountDown = false;
		vp = GetComponent<VideoPlayer>();
		// On the first play only, the parent's fourth child is hidden and the flag cleared.
		if(GameManager.instance.firstPlay){
			transform.parent.GetChild(3).gameObject.SetActive(false);
			GameManager.instance.firstPlay = false;
		}
        
    }

    // Update is called once per frame
    void Update()
    {
		if(vp.isPlaying){
			startedPlaying = true;
		}
		else if(startedPlaying == true && vp.isPlaying == false && inCountDown == false)
		{
			transform.parent.gameObject.SetActive(false);
			// inCountDown makes the end handling run once.
			inCountDown = true;
			if(player){
				player.GetComponent<PlayerStoryAnim>().activePlayer = true;
			}
			
		}
    }

	public void SkipVideo(){
		vp.Pause();
		inCountDown = true;
		GameManager.instance.showAd = false;
		GameManager.instance.LoadTheScene(2);
	}
}
