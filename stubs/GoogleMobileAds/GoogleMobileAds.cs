// Stand-in for Google Mobile Ads (GoogleMobileAds.Api, the ad service): plain, it only keeps whether each ad is loaded and shown.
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
		public bool Loaded, Shown;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { }

		// A loaded banner shows until hidden.
		public void LoadAd(AdRequest request) { Loaded = Shown = true; }

		public void Show() { Shown = true; }

		public void Hide() { Shown = false; }
	}

	public class InterstitialAd
	{
		public bool Loaded, Shown;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { Loaded = true; }

		public bool IsLoaded() { return Loaded; }

		public void Show() { Shown = true; }
	}
}
