// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements, asset-store API): always ready; a shown rewarded video counts as watched at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool IsReady(string zoneId = null)
		{
			return true;
		}

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			Console.WriteLine("UnityAds: rewarded video watched");
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
