// Stands in for Unity Ads (UnityEngine.Advertisements): it initializes but has no video to give; only a test's own call makes one ready.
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
		public static bool ready;

		public static bool isSupported { get { return true; } }

		public static bool isInitialized { get; private set; }

		public static void Initialize (string gameId)
		{
			isInitialized = true;
		}

		public static bool IsReady (string placementId)
		{
			return ready;
		}

		public static void Show (string placementId, ShowOptions options)
		{
			ready = false;
			options.resultCallback?.Invoke (ShowResult.Finished);
		}
	}
}
