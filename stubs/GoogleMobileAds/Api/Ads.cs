// Stand-in for the ad plug-in (an ad service, not rebuilt): ads load at once, offline, and each call
// prints what it does. Only what the game's scripts call.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdSize {
		public static readonly AdSize Banner = new AdSize("Banner");
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
		private readonly string name;

		private AdSize(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class BannerView {
		private readonly string description;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			description = "banner " + adUnitId + " " + adSize + " at " + position;
		}

		public void LoadAd(AdRequest request) {
			Debug.Log("ad: " + description + " loaded");
		}

		public void Destroy() {
			Debug.Log("ad: " + description + " destroyed");
		}
	}

	/// <summary>
	/// Show raises OnAdClosed at once, as a closed ad does.
	/// </summary>
	public class InterstitialAd {
		public event EventHandler<EventArgs> OnAdClosed;
		private readonly string adUnitId;
		private bool loaded;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
			Debug.Log("ad: interstitial " + adUnitId + " loaded");
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			loaded = false;
			Debug.Log("ad: interstitial " + adUnitId + " shown");
			if (OnAdClosed != null) {
				OnAdClosed(this, EventArgs.Empty);
			}
		}

		public void Destroy() {
			Debug.Log("ad: interstitial " + adUnitId + " destroyed");
		}
	}
}
