// Stand-in for the Unity engine's ad service: no ad is fetched or shown. An ad is ready once the
// service is initialized unless the host has said none is (Engine.AdReady), and Show ends at once
// with the result the host chose (Engine.AdResult, Finished unless set otherwise).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		internal static bool initialized;
		// Ads end as soon as they are shown, so none is ever showing between frames.
		public static bool isShowing { get { return false; } }
		public static void Initialize(string gameId, bool testMode) { initialized = true; }
		public static bool IsReady(string placementId) { return initialized && Engine.AdReady; }
		public static void Show(string placementId, ShowOptions showOptions)
		{
			Engine.Log.Add("Advertisement " + placementId + " " + Engine.AdResult);
			showOptions?.resultCallback?.Invoke(Engine.AdResult);
		}
	}
}
