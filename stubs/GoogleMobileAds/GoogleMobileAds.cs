// Stand-in for Google Mobile Ads (GoogleMobileAds.Api, the ad service): plain, it only keeps whether each ad is shown (and an interstitial loaded).
namespace GoogleMobileAds.Api
{
	public enum AdSize { Banner }

	public enum AdPosition { Top }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public bool Shown;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { }

		// A loaded banner shows until hidden.
		public void LoadAd(AdRequest request) { Shown = true; }

		public void Show() { Shown = true; }

		public void Hide() { Shown = false; }
	}

	public class InterstitialAd
	{
		bool loaded;
		public bool Shown;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { loaded = true; }

		public bool IsLoaded() { return loaded; }

		public void Show() { Shown = true; }
	}
}
