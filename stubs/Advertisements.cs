// Plain stand-in for the Unity Ads service (UnityEngine.Advertisements), an ad service that is not
// rebuilt: ready once initialized; Show logs the zone; a rewarded video (Show with options) ends
// Finished, or Skipped when SkipNextVideo was set.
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
		/// <summary> The next rewarded video is skipped by the player. </summary>
		public static bool SkipNextVideo;
		public static bool isSupported => true;
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode) => isInitialized = true;
		public static bool IsReady() => isInitialized;
		public static void Show(string zoneId) => Debug.Log("Unity Ads: show " + zoneId);
		public static void Show(string zoneId, ShowOptions options)
		{
			Show(zoneId);
			var result = SkipNextVideo ? ShowResult.Skipped : ShowResult.Finished;
			SkipNextVideo = false;
			Debug.Log("Unity Ads: " + zoneId + " " + result);
			options.resultCallback?.Invoke(result);
		}
	}
}
