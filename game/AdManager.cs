/*
 * Creates a top banner from BannerID in Awake and loads it. The other methods hide or show that
 * banner, or load an interstitial from InterstitialID and show it.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour {
	
	public string BannerID;
	public string InterstitialID;
	public BannerView Banner;
	public InterstitialAd Interstitial;
	
	void Awake () {
		Banner = new BannerView(BannerID, AdSize.Banner, AdPosition.Top);
		Banner.LoadAd(new AdRequest.Builder().Build());
	}
	
	void HideBannerAD () {
		Banner.Hide();
	}
	
	void ShowBannerAD () {
		Banner.Show();
	}
	
	void CacheInterstitialAD () {
		Interstitial = new InterstitialAd(InterstitialID);
		Interstitial.LoadAd(new AdRequest.Builder().Build());
	}
	
	/// <summary>
	/// Does nothing before CacheInterstitialAD has run, or while the ad is still loading.
	/// </summary>
	void ShowInterstitialAD () {
		if(Interstitial != null && Interstitial.IsLoaded())
			Interstitial.Show();
	}
}
