/*
 * Spins a level exit. When the player enters, it records coins and kills, computes up to three
 * stars, saves any better score and star count, sends an analytics event and hides the player.
 * restartLevelDelay seconds later it calls SoundManager's Mute and shows the scoreboard.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class exitController : MonoBehaviour {
	
	public float restartLevelDelay = 4;		//Time to wait before restarting level, in seconds.
	public GameObject scoreBoard;
	private bool saved;
	public AudioClip portalSound;
	Vector3 rot ;
	int starsCount;
	bool coinStar, rescueStar, killStar;
	// Use this for initialization
	void Start () {
	  rot = transform.eulerAngles;
	  starsCount = 0;
	}
		
	void FixedUpdate()
	{
	 // The portal turns 4 degrees each physics step.
	 rot.z += 4;
	 transform.eulerAngles = rot;
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			if (SoundManager.instance.audioSound)
			AudioSource.PlayClipAtPoint(portalSound, new Vector3(transform.position.x,transform.position.y,-10),1);
			// Level slots start at build index 2, so the scene at index 2 uses slot 0 and reports
			// as Level-1.
			int levelNo = SceneManager.GetActiveScene().buildIndex - 2;
			// The post-increment stores the coin count from before adding one.
			GameManager.instance.LevelCoins = other.gameObject.GetComponent<OruController>().collectedCoins++;
			GameManager.instance.KilledEnemies[levelNo] = other.gameObject.GetComponent<OruController>().killedEnemies;
			// Keeps a later entry into the trigger from saving and counting stars again.
			if (!saved)
			{
			SaveAndLoad.GameStats.current = new SaveAndLoad.GameStats ();
			SaveAndLoad.GameStats.current = SaveAndLoad.savedGame[0];
			SaveAndLoad.GameStats.current.CollectedCoins = GameManager.instance.coinsCount;
			starsCount = 0;
			GameManager.instance.ScorePoints[levelNo] = SaveAndLoad.savedGame[0].ScorePoints[levelNo];
			// The coin star needs at least 80 percent of the level's coins: 8 of 10 gives 0.8 and
			// earns it, 7 of 10 does not.
			float coinsScale = (((float)GameManager.instance.LevelCoins)/(GameManager.instance.TotalLevelCoins));
			if (coinsScale >= 0.8f)
			{
				starsCount ++;
				coinStar = true;
			}
			if (GameManager.instance.LevelPrisoners[levelNo] == GameManager.instance.TotalPrisoners[levelNo])
			{
				starsCount ++;
			    rescueStar = true;
			}
			if (GameManager.instance.TotalEnemies[levelNo] == GameManager.instance.KilledEnemies[levelNo])
			{
				starsCount ++;
			    killStar = true;
			}
			GameManager.instance.currentScore = other.gameObject.GetComponent<OruController>().killingPoints;
			// A new run only raises the saved score and stars, never lowers them.
			if (SaveAndLoad.savedGame[0].ScorePoints[levelNo]< other.gameObject.GetComponent<OruController>().killingPoints)
            {
				SaveAndLoad.GameStats.current.ScorePoints[levelNo] = other.gameObject.GetComponent<OruController>().killingPoints;
			}
			if (SaveAndLoad.savedGame[0].LevelStars[levelNo]< starsCount)
            {
				SaveAndLoad.GameStats.current.LevelStars[levelNo] = starsCount;
			}
			SaveAndLoad.Save();
			saved = true;
			Analytics.CustomEvent("Level-" + (levelNo+1) + "success", new Dictionary<string, object>
			{
			{ "coinStar", coinStar },
			{ "rescueStar", rescueStar },
			 { "killStar", killStar }
			 });} 
			Invoke("Restart", restartLevelDelay);
			other.enabled = false;
			other.gameObject.SetActive(false);
		}
	}

	void Restart()
	{
		SoundManager.instance.Mute();
		scoreBoard.SetActive(true);
		
	}
	
}
