// Stand-ins for the ad networks' Unity plug-ins: Unity Ads (UnityEngine.Advertisements), Chartboost
// (Chartboost.CBBinding), Heyzap (HeyzapAds, HZInterstitialAd) and the display-ad AdController. Not
// the networks' code: each prints the call it gets and shows no ad.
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
		/// <summary>Unity Ads serves the mobile players only.</summary>
		public static bool isSupported { get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; } }
		public static void Initialize(string appId, bool testMode) { Debug.Log("Unity Ads (stand-in): Initialize " + appId + ", testMode " + testMode); }
		/// <summary>No ad is shown, so the callback hears Failed.</summary>
		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Unity Ads (stand-in): Show " + (zoneId ?? "default placement") + ", no ad shown");
			if (options != null && options.resultCallback != null)
				options.resultCallback(ShowResult.Failed);
		}
	}
}

namespace Chartboost
{
	public static class CBBinding
	{
		public static void init(string appId, string appSignature) { UnityEngine.Debug.Log("Chartboost (stand-in): init " + appId); }
		public static void showInterstitial(string location) { UnityEngine.Debug.Log("Chartboost (stand-in): showInterstitial " + location + ", no ad shown"); }
	}
}

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(string publisherId, int options) { UnityEngine.Debug.Log("Heyzap (stand-in): start " + publisherId); }
}

public static class HZInterstitialAd
{
	public static void show(string tag) { UnityEngine.Debug.Log("Heyzap (stand-in): interstitial show, no ad shown"); }
}

public static class AdController
{
	public const int TYPE_DISPLAY = 1;
	public static void initAdWithSectionId(string sectionId, int type) { UnityEngine.Debug.Log("AdController (stand-in): initAdWithSectionId " + sectionId); }
	public static void loadAdToCache() { UnityEngine.Debug.Log("AdController (stand-in): loadAdToCache"); }
	public static void loadAd() { UnityEngine.Debug.Log("AdController (stand-in): loadAd, no ad shown"); }
}
