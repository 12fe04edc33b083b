// Stand-in for the Unity engine: analytics events are printed to the console log instead of sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string data = string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value));
			Engine.Log.Add("Analytics " + customEventName + " {" + data + "}");
			return AnalyticsResult.Ok;
		}
	}
}
