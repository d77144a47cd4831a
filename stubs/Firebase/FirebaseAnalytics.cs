// Stands in for Firebase Analytics (Firebase.Analytics): logged events are printed while collection is on.
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public const string EventLogin = "login";
		static bool collecting = true;

		public static void SetAnalyticsCollectionEnabled(bool enabled)
		{
			collecting = enabled;
		}

		public static void LogEvent(string name)
		{
			if (collecting)
			{
				Debug.Log("Analytics event: " + name);
			}
		}
	}
}
