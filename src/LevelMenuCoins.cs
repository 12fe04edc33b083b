/*
 * Keeps a level menu's coin label and a timed free-coins button in step with saved data. Start
 * reads the coin count and sets the button to either locked with a timer or ready. Update watches
 * GameManager's coin count; when it rises, it refreshes the label, plays a sound, pauses music,
 * shows the reward prompt and saves the current time as the last click, which locks the button
 * again. While the button is locked, Update counts down from the saved click time and unlocks it
 * once msToWaitForFreeCoinsButtonActive has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMenuCoins : MonoBehaviour
{

	public GameObject RewardPrompt;
	int coinsCount;
	string timer = string.Empty;
	Text timerText;
	public AudioClip RewardedPromptSound;

	public GameObject FreeCoinsButton;
	/// <summary>
	/// The wait is in milliseconds, so the default 3000 means 3 seconds.
	/// </summary>
	public float msToWaitForFreeCoinsButtonActive = 3000;

	ulong diff;
	ulong LastFreeCoinsButtonClick;
	float timeRemaining;

	/// <summary>
	/// done stops the reward from being handled again between one reward and the button's next
	/// unlock.
	/// </summary>
	bool done;

	//initializes
	void Start ()
	{
		coinsCount = GameManager.instance.coinsCount;
		done = false;
		transform.GetChild (0).GetChild (1).GetComponent<Text> ().text = SaveAndLoad.savedGame [0].CollectedCoins + string.Empty;
		if (FreeCoinsButton) {
			timerText = FreeCoinsButton.transform.Find ("Timer").gameObject.GetComponent<Text> ();
		}else{
			Debug.Log ("Free Coins Button Not Set!");
		}

		if (!IsFreeCoinButtonReady ()) {
			FreeCoinsButton.GetComponent<Button> ().interactable = false;
			FreeCoinsButton.transform.Find ("Timer").gameObject.SetActive(true);
			FreeCoinsButton.transform.Find ("AdIcon").gameObject.SetActive(false);
		}else{
			FreeCoinsButton.transform.Find ("Timer").gameObject.SetActive(false);
			FreeCoinsButton.transform.Find ("AdIcon").gameObject.SetActive(true);
		}
	}

	//updates every frame
	void Update(){
		// A coin count higher than the cached one is taken as a granted reward.
		if (GameManager.instance.coinsCount > coinsCount && !done) {
			transform.GetChild (0).GetChild (1).GetComponent<Text> ().text = SaveAndLoad.savedGame [0].CollectedCoins + string.Empty;
			coinsCount = SaveAndLoad.savedGame [0].CollectedCoins;
			if (SoundManager.instance.audioSound) {
				AudioSource.PlayClipAtPoint (RewardedPromptSound, transform.position);
			}
			if(!SoundManager.instance.IsMusicMuted()){
				SoundManager.instance.PauseBackgroundMusic ();
			}
			showRewardCoinsPrompt ();
			setFreeCoinClick ();
		}
		if (!FreeCoinsButton.GetComponent<Button> ().IsInteractable ()) {
			if (IsFreeCoinButtonReady ()) {
				FreeCoinsButton.GetComponent<Button> ().interactable = true;
				FreeCoinsButton.transform.Find ("Timer").gameObject.SetActive(false);
				FreeCoinsButton.transform.Find ("AdIcon").gameObject.SetActive(true);
				done = false;
			} else {
				timeRemaining = TimeRemainingForButtonActive ();
				timer = string.Empty;
				// For example, 3725.4 s gives "1h " and leaves 125.4, then "02m ", and 125.4 % 60
				// = 5.4 formats as "05s", for "1h 02m 05s".
				timer += ((int)timeRemaining / 3600).ToString () + "h ";
				timeRemaining -= ((int)timeRemaining / 3600) * 3600;
				timer += ((int)timeRemaining / 60).ToString ("00") + "m ";
				timer += (timeRemaining % 60).ToString ("00") + "s";
				timerText.text = timer;
			}
		}
	}


	//sets the last click of the free coins button
	void setFreeCoinClick()
	{
		FreeCoinsButton.GetComponent<Button>().interactable = false;
		FreeCoinsButton.transform.Find ("Timer").gameObject.SetActive (true);
		FreeCoinsButton.transform.Find ("AdIcon").gameObject.SetActive (false);
		// DateTime.Ticks counts 100-nanosecond units.
		SaveAndLoad.SetLastTimeFreeCoinsButtonClick((ulong)System.DateTime.Now.Ticks);
	}

	//gets the bool if the button is ready
	bool IsFreeCoinButtonReady()
	{
		if (TimeRemainingForButtonActive () < 0) {
			return true;
		}
		return false;
	}

	//gets the amount of time remaining for timer in seconds
	float TimeRemainingForButtonActive()
	{
		// With 10,000 ticks per millisecond, an elapsed 1200 ms gives (3000 - 1200) / 1000 = 1.8 s
		// left; the result turns negative after 3 s, which makes the button ready.
		diff = (ulong)System.DateTime.Now.Ticks - SaveAndLoad.savedGame [0].LastFreeCoinsClick;
		ulong elapsedMs = diff / System.TimeSpan.TicksPerMillisecond;
		float secondsLeft = (msToWaitForFreeCoinsButtonActive - elapsedMs) / 1000.0f;
		return secondsLeft;
	}

	//RewardedPromptFunctions
	//active rewarded prompt and hide other prompts
	public void showRewardCoinsPrompt(){
		RewardPrompt.SetActive (true);
		for (int i = 0; i < RewardPrompt.transform.childCount; i++) {
			RewardPrompt.transform.GetChild (i).gameObject.SetActive (false);
		}
		// Every child is hidden first, so only the first child of the prompt ends up visible.
		RewardPrompt.transform.GetChild (0).gameObject.SetActive (true);
		done = true;
	}

	//hides the prompt
	public void HidePrompt(){
		// Invoke calls Hide by name after 0.3 s, so the string must match the method name.
		Invoke ("Hide", 0.3f);
	}

	void Hide(){
		if(!SoundManager.instance.IsMusicMuted()){
			SoundManager.instance.UnPauseBackgroundMusic ();
		}
		RewardPrompt.SetActive (false);
	}

}
