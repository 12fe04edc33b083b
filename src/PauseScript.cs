/*
 * Runs the level's pause, death, power-shop and notification UI from a per-frame state check.
 * Update chooses one state in order (player dead, paused, power menu, otherwise normal play), and
 * each branch sets Time.timeScale, the music and which canvases show. Flags flipped by button
 * handlers such as pauseButton, PowerSelect and SetPower therefore take effect on the next frame.
 * showCommand freezes time until TimeScaleOne resumes it, while showNotify shows a message that
 * hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class PauseScript : MonoBehaviour {
	public AudioClip alertSound,BuySound;
	public GameObject pauseCanvas,ControlsCanvas,DieScreen,PowerSelectScreen,Player,baseObj,prompt;
	private GameObject notifyMessage;
	/// <summary>
	/// commandPause stops the normal-play branch from resetting timeScale to 1 while a command
	/// message is showing.
	/// </summary>
	private bool paused,PowerMenu,promptVisible,powerBuyClicked,playerDead,commandPause,notMultipleClickCheck;
	private int diff,startingTime,SceneNumber;
	public bool controlsVisible=true;
	/// <summary>
	/// The getter looks up the component on every access; Start adds the component before first
	/// use.
	/// </summary>
	private AudioSource audioSource{ get { return GetComponent<AudioSource>(); } }

	// Use this for initialization
	void Start () {
		gameObject.AddComponent<AudioSource>();
		audioSource.clip = BuySound; 
		audioSource.playOnAwake = false;
		pauseCanvas.SetActive (false);
		DieScreen.SetActive (false);
		PowerSelectScreen.SetActive (false);
		prompt.SetActive(false);
		SceneNumber=SceneManager.GetActiveScene().buildIndex;
		if(ControlsCanvas.transform.Find("notify").gameObject){
		notifyMessage=ControlsCanvas.transform.Find("notify").gameObject;
		notifyMessage.SetActive(false);
		}
		// Build index minus one is shown as the level number, so build index 2 shows Level 1.
		showNotify("Level "+(SceneNumber-1));
	}


	private void DisplayDieScreen(){
		Dictionary<string,object> parameters= new Dictionary<string,object>();
		parameters.Add("Level",SceneNumber-1);
		Analytics.CustomEvent("Level-Death",parameters);
		GetComponent<CameraFollow>().playerDead = true;
		ControlsCanvas.SetActive (false);
		// Revival is offered only when a checkpoint is set (x not -1) and GameManager allows it;
		// otherwise the scene reloads.
		if (Player.GetComponent<OruController>().checkpointPos.x != -1 && GameManager.instance.CanRevive()) {
						pauseCanvas.SetActive (true);
						pauseCanvas.transform.Find ("PlayerDieScreen").SetSiblingIndex (2);
						pauseCanvas.transform.Find ("PauseScreen").gameObject.SetActive (false);
						pauseCanvas.transform.Find ("PlayerDieScreen").gameObject.SetActive (true);
						pauseCanvas.transform.Find ("PlayerDieScreen").Find ("notify").gameObject.SetActive (false);
				} else {
						RestartButton ();
				}

}	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(PowerMenu){
				PowerMenu=false;
			}else{
			pauseButton();
			}
		}
		// Death is checked before the pause state, and playerDead makes the 4-second die-screen
		// timer start only once per death.
		if (Player.GetComponent<OruController>().health <= 0) {
			if(!playerDead){
				SoundManager.instance.PauseBackgroundMusic();
				Invoke("DisplayDieScreen",4f);
				playerDead=true;
			}
		} else if (paused) {
			// A timeScale of 0 halts Invoke timers and scaled time, but Update keeps running, so
			// this branch reapplies the pause every frame until paused is cleared.
			Time.timeScale = 0;
		    SoundManager.instance.PauseBackgroundMusic();
			ControlsCanvas.SetActive (false);
			pauseCanvas.SetActive(true);
			pauseCanvas.transform.Find ("PauseScreen").SetSiblingIndex (2);
			pauseCanvas.transform.Find ("PlayerDieScreen").gameObject.SetActive (false);
			pauseCanvas.transform.Find ("PauseScreen").gameObject.SetActive (true);
		} else if (PowerMenu) {
					// Each unlocked power hides child 3 of its shop entry. Powers 0 and 1 map to
					// entries 1 and 2, power 2 to entry 4, power 3 to entry 3 and power 4 to entry
					// 5.
					for(int index=0;index<2;index++){
						if(SaveAndLoad.savedGame[0].UnlockedPowers[index]){
							baseObj.transform.GetChild(index+1).gameObject.transform.GetChild(3).gameObject.SetActive(false);
						}
					}
					if(SaveAndLoad.savedGame[0].UnlockedPowers[2]){
						baseObj.transform.GetChild(4).gameObject.transform.GetChild(3).gameObject.SetActive(false);
					}
					if(SaveAndLoad.savedGame[0].UnlockedPowers[3]){
						baseObj.transform.GetChild(3).gameObject.transform.GetChild(3).gameObject.SetActive(false);
					}				
					if(SaveAndLoad.savedGame[0].UnlockedPowers[4]){
						baseObj.transform.GetChild(5).gameObject.transform.GetChild(3).gameObject.SetActive(false);
					}
				SoundManager.instance.PauseBackgroundMusic();
				Time.timeScale = 0;
				PowerSelectScreen.SetActive(true);
				pauseCanvas.SetActive (false);
				ControlsCanvas.SetActive (false);
				if (promptVisible) {
						prompt.SetActive (true);
						// Only the seconds field is compared, and adding 60 before the modulo
						// handles the minute wrap. A start at second 59 and a reading at second 1
						// give (1-59+60)%60 = 2, which exceeds 1, so the prompt hides.
						diff = (System.DateTime.Now.Second - startingTime + 60) % 60;
						if (diff > 1f) {
								prompt.SetActive (false);
								promptVisible = false;
						}
				} else {
						if (powerBuyClicked) {
								diff = (System.DateTime.Now.Second - startingTime + 60) % 60;
								// diff is an int, so this waits until the seconds field has moved
								// by at least one, then closes the menu after a purchase.
								if (diff > 0.6f) {
										powerBuyClicked = false;
										PowerMenu = !PowerMenu;
								}
						}
				}

		}
		else {
			if(Player.GetComponent<OruController>().health>0){
				playerDead=false;
			}
			if(controlsVisible){
				ControlsCanvas.SetActive (true);
			}else{
				ControlsCanvas.SetActive(false);
				Player.GetComponent<OruController>().StartMoving(0);
			}
			// The power button blinks once coins exceed 300 with the first power unlocked, until
			// PowerSelect records the introduction.
			if(GameManager.instance.coinsCount>300 && !SaveAndLoad.savedGame[0].introducedPowerButtonBool && SaveAndLoad.savedGame[0].UnlockedPowers[0]){
				ControlsCanvas.transform.Find("PowerButton").GetComponent<ControlButtonBlink>().startBlink=true;
			}
			PowerSelectScreen.SetActive(false);
			pauseCanvas.SetActive(false);
			if(!commandPause){
				Time.timeScale=1f;
				if(!SoundManager.instance.IsMusicMuted()){
						SoundManager.instance.UnPauseBackgroundMusic();
				}
			}
		}
	}

	public void pauseButton(){
			 paused = !paused;
	}
	public void PowerSelect(){
		PowerMenu = !PowerMenu;
		if(ControlsCanvas.transform.Find("PowerButton").GetComponent<ControlButtonBlink>().startBlink){
			ControlsCanvas.transform.Find("PowerButton").GetComponent<ControlButtonBlink>().StopBlinking();
		}
		if(!SaveAndLoad.savedGame[0].introducedPowerButtonBool){
			SaveAndLoad.SetintroducedPowerButtonTrue();
		}
	}
	public void RestartButton(){
		SceneManager.LoadSceneAsync(SceneNumber);
	}
	public void NextLevel(){
		SceneManager.LoadSceneAsync(SceneNumber+1);
	}
	public void SetPower(int seq){
		int cost=0;
		// Costs are 2→300, 3→500, 5→600, 4→700 and 6→800. Any other unlocked seq keeps cost 0, and
		// a locked seq skips the whole purchase.
		if(SaveAndLoad.IsPowerUnlocked(seq)){
		switch(seq){
		case 2:
			cost=300;
			break;
		case 3:
			cost=500;
			break;
		case 5:
			cost=600;
			break;
		case 4:
			cost=700;
			break;
		case 6:
			cost=800;
			break;
		default:
			break;
		}
		if (GameManager.instance.coinsCount>=cost) {
			// powerBuyClicked blocks repeat purchases, and their analytics, until the menu closes
			// after the delay.
			if (!powerBuyClicked) {
					Dictionary<string,object> parameters= new Dictionary<string,object>();
					parameters.Add("Power Sequence",seq);
					parameters.Add("Level",SceneNumber-1);
					Analytics.CustomEvent ("Power Buy",parameters);
					powerBuyClicked = true;
					if (SoundManager.instance.audioSound) {
							audioSource.PlayOneShot (BuySound);
					}
					 GameManager.instance.coinsCount -= cost;
					Player.GetComponent<OruController>().powerSeq = seq;
					Player.GetComponent<OruController>().SuperPower = 100;
					GameManager.instance.coinsText.text = GameManager.instance.coinsCount + "";
					// The saved coin total is rewritten only when it covers the cost. The current
					// stats are pointed at the saved record before the reduced total is set and
					// saved.
					if(SaveAndLoad.savedGame[0].CollectedCoins>=cost){
						int temp=SaveAndLoad.savedGame[0].CollectedCoins;
						SaveAndLoad.GameStats.current = new SaveAndLoad.GameStats();
						SaveAndLoad.GameStats.current=SaveAndLoad.savedGame[0];
						SaveAndLoad.GameStats.current.CollectedCoins=temp-cost;
						SaveAndLoad.Save();
					}
					startingTime=System.DateTime.Now.Second;
			}
		}else{
			if(!powerBuyClicked){
				if(SoundManager.instance.audioSound){
				audioSource.PlayOneShot(alertSound);
				}
				startingTime = System.DateTime.Now.Second;
				promptVisible = true;
				}
			}
		}
	}
	public void showCommand(string message){
		notifyMessage.SetActive (true);
		notifyMessage.transform.GetChild (1).gameObject.SetActive(true);
		notifyMessage.transform.GetChild (0).gameObject.SetActive(false);
		notifyMessage.transform.GetChild (1).GetChild (0).gameObject.GetComponent<Text> ().text = message;
		notifyMessage.transform.GetChild (1).GetChild (2).gameObject.SetActive(true);
		commandPause = true;
		Time.timeScale = 0;
		// Setting timeScale to 0 does not stop AudioSource playback, so the player's audio and the
		// music are paused explicitly.
		Player.GetComponent<AudioSource>().Pause();
		SoundManager.instance.PauseBackgroundMusic();
	}
	public void TimeScaleOne(){
		if (commandPause) {
						Time.timeScale = 1;
						commandPause = false;
						SoundManager.instance.UnPauseBackgroundMusic();
						notifyMessage.transform.GetChild (1).GetChild(2).gameObject.SetActive(false);
						Invoke ("hideNotify", 1.6f);
				}
		}
	void hideNotify(){
		// Resets the plain-message text and re-shows the command's third child before hiding the
		// whole notification.
		notifyMessage.transform.GetChild (0).GetChild(0).gameObject.GetComponent<Text> ().text = "Custom";
		notifyMessage.transform.GetChild (1).GetChild(2).gameObject.SetActive(true);
		notifyMessage.SetActive (false);
	}
	public void showNotify(string message){
		notifyMessage.SetActive (true);
		notifyMessage.transform.GetChild (0).gameObject.SetActive(true);
		notifyMessage.transform.GetChild (1).gameObject.SetActive(false);
		notifyMessage.transform.GetChild (0).GetChild (0).gameObject.GetComponent<Text> ().text = message;
		Invoke ("hideNotify", 2f);
	}
	public void MainMenu(){
		// Unpaused, so Update does not freeze time again before the menu scene loads.
		paused = false;
		Time.timeScale = 1;
		SceneManager.LoadSceneAsync (0);
	}
	public void PrisonerSavedCountUIChange(){
		// currentScene-2 turns a scene index into a LevelPrisoners index, so scene 2 reads entry
		// 0. The count minus one then picks which prisoner icon to hide.
		ControlsCanvas.transform.Find ("PrisonerCount").GetChild (GameManager.instance.LevelPrisoners [GameManager.instance.currentScene-2] - 1).GetChild (0).gameObject.SetActive (false);
	}
	public void PlayRewardedAdVideo(){
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			pauseCanvas.transform.Find ("PlayerDieScreen").Find ("notify").gameObject.SetActive (true);
		} else if (GetComponent<UnityAds>().showRewardedAdVideo(0)) {
			pauseCanvas.transform.Find ("PlayerDieScreen").Find ("notify").gameObject.SetActive (false);
		} else {
			GetComponent<CameraFollow>().playerDead=false;
			Player.GetComponent<OruController>().RevivePlayer();
		}
	}
}
