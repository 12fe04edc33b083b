/*
 * Frees a prisoner once when the player touches it: awards points with a popup, counts the rescue
 * for the current level, shows particles and a notice, plays sounds, and after 2 s fades the
 * sprite out. Start must run first, as it adds the AudioSource that the property and
 * PlayThanksSound use.
 */
using UnityEngine;

public class prisoner : MonoBehaviour {

	/// <summary>
	/// Looks the component up on each access rather than caching it.
	/// </summary>
	private AudioSource audioSource
    {
        get { return GetComponent<AudioSource>(); }
    }

	/*public variables*/
	public GameObject particles;
	public GameObject points;
	/// <summary>
	/// Guards against counting the same prisoner twice.
	/// </summary>
	private bool saved = false;
	public AudioClip freeSound;
	public AudioClip ThanksVoice;
	public GameObject SafeHide;
	private bool hidePrisoner;
	private SpriteRenderer PrisonerSprite;
	private float alpha;
	public int savingPoints = 150;

	// Use this for initialization
	void Start () {

		gameObject.AddComponent<AudioSource>();
		audioSource.clip = ThanksVoice;
		audioSource.playOnAwake = false;
		PrisonerSprite = GetComponent<SpriteRenderer>();

	}

	void Update () {
		if(hidePrisoner){
			if(PrisonerSprite.color.a > 0){
				alpha = PrisonerSprite.color.a;
				// Alpha falls 0.015 per frame, so a fully opaque sprite is gone after about 67
				// frames.
				alpha -= 0.015f;
				PrisonerSprite.color = new Color(255, 255, 255, alpha);
			}
		}

	}

	// when player is at prisoner
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "Player" && !saved){
			/*Saving Initiated Points*/
			GameObject SavePoint = Instantiate(points, transform.position , Quaternion.identity);
			SavePoint.GetComponent<killPoints>().points = savingPoints;
			other.gameObject.GetComponent<OruController>().killingPoints += savingPoints;


			/*prisoner saved*/
			saved = true;

			
			// Indexed by scene minus 2, matching the level index the score screen reads.
			GameManager.instance.LevelPrisoners[GameManager.instance.currentScene-2]++;

			/*free particles*/
			GameObject particle = Instantiate(particles, transform.position, transform.rotation);
			// The first two children are hidden once freed.
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
			Destroy(particle, 2f);
			other.gameObject.GetComponent<OruController>().mainCam.GetComponent<PauseScript>().showNotify("Rescued");
			other.gameObject.GetComponent<OruController>().mainCam.GetComponent<PauseScript>().PrisonerSavedCountUIChange();
			if(SoundManager.instance.audioSound){
				AudioSource.PlayClipAtPoint(freeSound, GameManager.instance.mainCamPosition, 1f);
				// The thanks voice is scheduled only when sound is on; the fade-out always is.
				Invoke("PlayThanksSound", 0.85f);
				
			}			
			Invoke("HidePrisoner", 2f);

		}

	}
	void PlayThanksSound(){
		audioSource.PlayOneShot(ThanksVoice);
	}
	void HidePrisoner(){
		hidePrisoner = true;
		GameObject hide = Instantiate(SafeHide, transform.position, Quaternion.identity);
		Destroy(hide, 2f);
	}
}
