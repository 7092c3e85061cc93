// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), not the ad service: a load
// completes on a later frame with a blank ad, and what the player would see is shown on the console.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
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

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public enum AdPosition
	{
		Top,
		Bottom
	}

	/// <summary>Finishes an ad's load on the next frame, whatever scene is loaded meanwhile.</summary>
	class AdLoader : MonoBehaviour
	{
		internal Action done;

		void Update ()
		{
			done ();
			Destroy (gameObject);
		}

		internal static void load (Action done)
		{
			var go = new GameObject ("AdLoader");
			DontDestroyOnLoad (go);
			go.AddComponent<AdLoader> ().done = done;
		}
	}

	public class BannerView
	{
		bool shown;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd (AdRequest request)
		{
		}

		public void Show ()
		{
			if (!shown)
				Debug.Log ("ad: banner shown");
			shown = true;
		}

		public void Hide ()
		{
			if (shown)
				Debug.Log ("ad: banner hidden");
			shown = false;
		}
	}

	public class InterstitialAd
	{
		bool loaded;

		public event EventHandler<EventArgs> AdLoaded;

		public InterstitialAd (string adUnitId)
		{
		}

		public void LoadAd (AdRequest request)
		{
			AdLoader.load (() => {
				loaded = true;
				if (AdLoaded != null)
					AdLoaded (this, EventArgs.Empty);
			});
		}

		public void Show ()
		{
			if (loaded)
				Debug.Log ("ad: interstitial shown");
		}

		/// <summary>Drops the ad's handlers, so a load still pending shows nothing.</summary>
		public void Destroy ()
		{
			AdLoaded = null;
		}
	}
}
