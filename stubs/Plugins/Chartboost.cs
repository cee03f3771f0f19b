// Stands in for the Chartboost SDK (ChartboostSDK): no ad to give, so every cache request fails; only a test's own call makes an ad ready.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ();

		public override string ToString ()
		{
			return "Default";
		}
	}

	public enum CBImpressionError { NoAdFound }

	public static class Chartboost
	{
		public static bool interstitialReady, moreAppsReady;

		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadMoreApps, didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didCacheInterstitial, didDisplayInterstitial, didCacheMoreApps, didCacheRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		/// <summary>
		/// The location is ignored: one static flag answers for every location, whereas Chartboost
		/// tracks cached ads per location.
		/// </summary>
		public static bool hasInterstitial (CBLocation location)
		{
			return interstitialReady;
		}

		public static bool hasMoreApps (CBLocation location)
		{
			return moreAppsReady;
		}

		public static void cacheInterstitial (CBLocation location)
		{
			didFailToLoadInterstitial?.Invoke (location, CBImpressionError.NoAdFound);
		}

		public static void cacheMoreApps (CBLocation location)
		{
			didFailToLoadMoreApps?.Invoke (location, CBImpressionError.NoAdFound);
		}

		public static void showInterstitial (CBLocation location)
		{
			interstitialReady = false;
			didDisplayInterstitial?.Invoke (location);
		}

		public static void showMoreApps (CBLocation location)
		{
			moreAppsReady = false;
			Console.WriteLine ("Chartboost more apps page at " + location);
		}

		public static void setShouldDisplayLoadingViewForMoreApps (bool shouldDisplay)
		{
		}
	}
}
