// Stands in for Unity Ads (UnityEngine.Advertisements): an ad is ready once initialized while the device is
// online; a shown ad prints a line and finishes at once.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }

		// A shown ad finishes within the Show call, so no frame ever sees one showing.
		public static bool isShowing { get { return false; } }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool IsReady()
		{
			return isInitialized && Application.internetReachability != NetworkReachability.NotReachable;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = IsReady() ? ShowResult.Finished : ShowResult.Failed;
			Debug.Log("Unity Ads: " + (placementId == "" ? "video" : placementId) + " shown, " + result);
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(result);
			}
		}
	}
}
