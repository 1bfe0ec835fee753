// Stand-in for the Google Mobile Ads plugin and its ad service: every load succeeds, and a
// shown ad is a printed line. It removes no ads: only the stored "ads" value that src/Ads.cs reads does.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class AdFailedToLoadEventArgs : EventArgs { }
	public class CustomNativeEventArgs : EventArgs { }

	public class BannerView
	{
		bool shown;
		public event EventHandler OnAdLoaded;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("ad: banner requested");
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show() { if (!shown) Console.WriteLine("ad: banner shown"); shown = true; }
		public void Hide() { if (shown) Console.WriteLine("ad: banner hidden"); shown = false; }
	}

	public class InterstitialAd
	{
		bool loaded;
		public event EventHandler OnAdClosed;
		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { Console.WriteLine("ad: interstitial requested"); loaded = true; }
		public bool IsLoaded() => loaded;
		public void Destroy() => loaded = false;

		/// <summary>The player closes a shown ad at once.</summary>
		public void Show()
		{
			if (!loaded) return;
			Console.WriteLine("ad: interstitial shown");
			loaded = false;
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
