using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class Ads {

	public static string adUnitId1 = "YOUR_AD_UNIT_ID_1";
	public static string adUnitId2 = "YOUR_AD_UNIT_ID_2";
	public static string android_ads1 = "YOUR_ANDROID_AD_UNIT_ID_1";
	public static string android_ads2 = "YOUR_ANDROID_AD_UNIT_ID_2";
	public static string ios_ads1 = "YOUR_IOS_AD_UNIT_ID_1";
	public static string ios_ads2 = "YOUR_IOS_AD_UNIT_ID_2";
	public static string wf_ads1 = "YOUR_WF_AD_UNIT_ID_1";
	public static string wf_ads2 = "YOUR_WF_AD_UNIT_ID_2";

	private static InterstitialAd interstitial;

	public static BannerView bannerView;

	/// <summary>
	/// Always switches to the Android unit ids. The banner is created and loaded only once, and
	/// later calls just show it.
	/// </summary>
	public static void showBanner() {
		adUnitId1 = Ads.android_ads1;
		adUnitId2 = Ads.android_ads2;

		// Create a banner ad view at the bottom of the screen
		if (bannerView == null) {
			bannerView = new BannerView (adUnitId1, 
				AdSize.SmartBanner, AdPosition.Bottom);
			// Load an ad
			AdRequest request = new AdRequest.Builder().Build();
			bannerView.LoadAd(request);
		}

		// Show the banner ad view
		if (bannerView != null) {
			bannerView.Show ();
		}
	}

	public static void hideBanner() {
		if (bannerView != null) {
			// Hide the banner
			bannerView.Hide();
		}
	}

	public static void showFullScreen(int size) {
		
		// The call count is kept in PlayerPrefs, so it carries over between sessions. With size 3,
		// every third call loads an interstitial.
		int ads = PlayerPrefs.GetInt ("Ads");
		ads ++;
		if (ads >= size) {
			ads = 0;
			// An earlier interstitial is released before a new one takes its place.
			if (interstitial != null) {
				interstitial.Destroy ();
			}
			// Create an empty ad request.
			interstitial = new InterstitialAd (Ads.adUnitId2);
			AdRequest request = new AdRequest.Builder().Build();
			// Load the interstitial with the request.
			interstitial.LoadAd(request);
			// The ad is shown from HandleAdLoaded once loading finishes, not here.
			interstitial.AdLoaded += HandleAdLoaded;
		}
		PlayerPrefs.SetInt ("Ads", ads);
	}

	public static void HandleAdLoaded(object sender, EventArgs args)
	{
		interstitial.Show();
	}
}
