// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is ready; only a test's own call makes one ready and
// finishes the ad being shown.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		private static bool sReady;
		private static ShowOptions sShowing;

		public static bool isSupported = true;
		public static bool allowPrecache;

		public static void Initialize(string appId, bool testMode) { }

		public static bool isReady(string zoneId = null) { return sReady; }

		/// <summary>An ad that is not ready fails at once; a ready one shows until a test finishes it.</summary>
		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			if (!sReady)
			{
				if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Failed);
				return;
			}
			sReady = false;
			sShowing = options ?? new ShowOptions();
		}

		/// <summary>For tests only: an ad becomes ready.</summary>
		public static void TestMakeReady() { sReady = true; }

		/// <summary>For tests only: the ad being shown ends with the given result.</summary>
		public static void TestFinish(ShowResult result)
		{
			ShowOptions o = sShowing;
			sShowing = null;
			if (o != null && o.resultCallback != null) o.resultCallback(result);
		}
	}
}
