/*
 * Shows Unity Ads videos, applies a reward when one ends and sends an Analytics custom event for
 * each request and outcome. Reward types 0 (revive) and 1 (free coins) use the "rewardedVideo"
 * placement, and any other value uses "video". The type is stored in RewardCallType before
 * showing, and HandleShowResult reads it back when the ad reports its result.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour {
	[SerializeField] string GameId="YOUR_GAME_ID";
	public GameObject Player;
	public bool IsAdReady;
	private int RewardCallType = -1;
	private int RewardedCoinsCount = 100;
	// Use this for initialization
	void Awake () {
		Advertisement.Initialize (GameId,true);
	}
	IEnumerator waitForAd()
	{
		// Saves the current time scale and holds it at 0 until Advertisement.isShowing turns
		// false, then restores it. The first yield waits one frame before polling begins.
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		
		yield return null;
		
		while (Advertisement.isShowing)
			yield return null;
		
		Time.timeScale = currentTimeScale;
	}
	public void showRewardedAd(int rewardType=-1){
		string zoneId = string.Empty;
		switch (rewardType) {
		case 0: //Revive
			zoneId = "rewardedVideo";
			break;
		case 1: //Free coins click
			zoneId = "rewardedVideo";
			break;
		default:
			zoneId ="video";
			break;
		}
		#region Analytics
		// Event name with parameters
		string eventName="Ad Requested";
		var eventData = new System.Collections.Generic.Dictionary<string, object>()
		{
			{ "Type", zoneId },
			{ "scene", GameManager.instance.currentScene }
		};
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);
		#endregion
		if (string.Equals (zoneId, string.Empty)) {
			zoneId = null;
		}
		// Stored even when no ad is ready, in which case nothing is shown and no result callback
		// follows.
		RewardCallType = rewardType;
		if (Advertisement.IsReady (zoneId)) {
			AdvertisementShowCallback(zoneId);
		}
	}
	/// <summary>
	/// Follows the same request path as showRewardedAd, but returns true only when an ad was ready
	/// and Show was called, so the caller can react when none is available.
	/// </summary>
	public bool showRewardedAdVideo(int rewardType=-1){
		string zoneId = string.Empty;
		switch (rewardType) {
		case 0: //Revive
			zoneId = "rewardedVideo";
			break;
		case 1: //Free coins click
			zoneId = "rewardedVideo";
			break;
		default:
			zoneId ="video";
			break;
		}
		#region Analytics
		// Event name with parameters
		string eventName="Ad Requested";
		var eventData = new System.Collections.Generic.Dictionary<string, object>()
		{
			{ "Type", zoneId },
			{ "scene", GameManager.instance.currentScene }
		};
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);
		#endregion
		if (string.Equals (zoneId, string.Empty)) {
			zoneId = null;
		}
		RewardCallType = rewardType;
		if (Advertisement.IsReady (zoneId)) {
			AdvertisementShowCallback(zoneId);
			return true;
		}
		return false;
	}

	private void AdvertisementShowCallback(string zone){
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show(zone, options);
	}
	void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			// A revive also clears playerDead on the CameraFollow of this same GameObject, so that
			// component must sit alongside this one.
			if (RewardCallType == 0) { // Revive
				if (Player) {
					Player.GetComponent<OruController> ().RevivePlayer ();
					GetComponent<CameraFollow> ().playerDead = false;
				}
			} else if (RewardCallType == 1) { //free coins click
				// savedGame[0] is changed in place and then saved, so no reload is needed. 100
				// coins are added both to the saved total and to GameManager's running count.
				SaveAndLoad.GameStats.current=new SaveAndLoad.GameStats();
				SaveAndLoad.GameStats.current=SaveAndLoad.savedGame[0];
				SaveAndLoad.GameStats.current.CollectedCoins +=RewardedCoinsCount;
				SaveAndLoad.Save ();
				GameManager.instance.coinsCount +=RewardedCoinsCount;
			}
			#region Analytics
			// Event name with parameters
			string eventName="Ad Finished";
			var eventData = new System.Collections.Generic.Dictionary<string, object>()
			{
				{ "Type", RewardCallType },
				{ "scene", GameManager.instance.currentScene }
			};
			UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);
			#endregion
			break;
		case ShowResult.Skipped:
			#region Analytics
			// Event name with parameters
			string eventNameSkip="Ad Skipped";
			var eventDataSkipped = new System.Collections.Generic.Dictionary<string, object>()
			{
				{ "Type", RewardCallType },
				{ "scene", GameManager.instance.currentScene }
			};
			UnityEngine.Analytics.Analytics.CustomEvent(eventNameSkip, eventDataSkipped);
			#endregion
			break;
		case ShowResult.Failed:
			// A failed ad still revives the player, while a failed or skipped free-coin ad grants
			// nothing.
			if (RewardCallType == 0) {
				if (Player) {
					Player.GetComponent<OruController> ().RevivePlayer ();
					GetComponent<CameraFollow> ().playerDead = false;
				}
			}
			#region Analytics
			// Event name with parameters
			string eventNameFailed="Ad Failed";
			var eventDataFailed = new System.Collections.Generic.Dictionary<string, object>()
			{
				{ "Type", RewardCallType },
				{ "scene", GameManager.instance.currentScene }
			};
			UnityEngine.Analytics.Analytics.CustomEvent(eventNameFailed, eventDataFailed);
			#endregion
			break;
		}
	}
}
