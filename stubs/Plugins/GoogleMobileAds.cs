// Stands in for the AdMob SDK (GoogleMobileAds.Api): no ad to give, so every load fails; only a test's own call makes an interstitial ready.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top }

	public enum AdSize { SmartBanner }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public BannerView (string adUnitId, AdSize size, AdPosition position)
		{
		}

		public void LoadAd (AdRequest request)
		{
			AdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		public void Show ()
		{
		}

		public void Hide ()
		{
		}

		public void Destroy ()
		{
		}
	}

	public class InterstitialAd
	{
		/// <summary>
		/// This is one static flag shared by every InterstitialAd, so IsLoaded gives the same
		/// answer for all instances. In the SDK, each ad reports its own load.
		/// </summary>
		public static bool ready;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public InterstitialAd (string adUnitId)
		{
		}

		public void LoadAd (AdRequest request)
		{
			AdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		public bool IsLoaded ()
		{
			return ready;
		}

		public void Show ()
		{
			ready = false;
			Console.WriteLine ("AdMob interstitial shown");
		}

		public void Destroy ()
		{
		}
	}
}
