using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// One in every scene: loads the save, counts the level's enemies, prisoners and coins, undoes the
/// score board's mute, starts the scene's music and loads the next scene, with a video ad while
/// showAd is set.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager instance;

	public AudioClip applauseSound;
	public Text coinsText;
	public int coinsCount;
	public Vector3 mainCamPosition;

	// Per-level arrays are indexed by build index minus 2.
	public int[] ScorePoints = new int[10];
	public int[] TotalEnemies = new int[10];
	public int[] KilledEnemies = new int[10];
	public int[] LevelPrisoners = new int[10];
	public int[] TotalPrisoners = new int[10];
	public int currentScore, LevelCoins, TotalLevelCoins;
	public int currentScene;
	public bool showAd = true;
	public bool firstPlay;
	// Each scene load allows one revive; OruController.RevivePlayer uses it up.
	public bool revived;

	void Awake () {
		instance = this;
		SaveAndLoad.Load ();
		coinsCount = SaveAndLoad.savedGame[0].CollectedCoins;
		// A copy, so the saved best stays apart from what the level run writes.
		ScorePoints = (int[])SaveAndLoad.savedGame[0].ScorePoints.Clone ();
		firstPlay = SaveAndLoad.savedGame[0].firstTime;
		currentScene = SceneManager.GetActiveScene ().buildIndex;
	}

	void Start () {
		if (currentScene >= 2 && currentScene <= 11) {
			TotalEnemies[currentScene - 2] = GameObject.FindGameObjectsWithTag ("enemy").Length;
			TotalPrisoners[currentScene - 2] = FindObjectsOfType<prisoner> ().Length;
			TotalLevelCoins = FindObjectsOfType<collectable> ().Length;
		}
		if (coinsText)
			coinsText.text = coinsCount + "";
		SoundManager.instance.UnMute ();
		if (currentScene < 2)
			SoundManager.instance.SetMainScreenMusic ();
		else
			SoundManager.instance.SetLevelMusic (currentScene);
	}

	public void PlayApplauseSound () {
		if (SoundManager.instance.audioSound)
			AudioSource.PlayClipAtPoint (applauseSound, mainCamPosition, 1f);
	}

	public int GetSceneCount () {
		return currentScene;
	}

	public void LoadTheScene (int index) {
		UnityAds ads = FindObjectOfType<UnityAds> ();
		if (showAd && ads)
			ads.showRewardedAd ();
		// PlayVideo clears firstPlay on the first run; the save keeps it from then on.
		if (!firstPlay && SaveAndLoad.savedGame[0].firstTime)
			SaveAndLoad.firstTimePlay ();
		SceneManager.LoadScene (index);
	}

	public bool CanRevive () {
		return !revived;
	}
}
