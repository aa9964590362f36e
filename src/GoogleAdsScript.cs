using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAdsScript : MonoBehaviour {
	private string androidBannerId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
	private string androidInterstitialId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
	
	private BannerView bannerView;
	private InterstitialAd interstitial;
	
	/// <summary>
	/// Both ad types are requested at wake, so an interstitial may already be loaded when the first
	/// restart asks for it.
	/// </summary>
	void Awake() {
		if (bannerView != null)
		{
		    bannerView.Destroy();
		}
		RequestBanner();
		
		if (interstitial != null)
		{
		    interstitial.Destroy();
		}
		RequestInterstitial();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnDestroy()
	{
	    // Same clean-up as on quit
	    OnApplicationQuit();
	}

	void OnApplicationQuit()
	{
	    // Clean up the Banner and Interstitial
	    if (bannerView != null)
	    {
	        bannerView.Destroy();
	    }
	    if (interstitial != null)
	    {
	        interstitial.Destroy();
	    }
	}
	
	private void RequestBanner()
	{
		
	    string adId = androidBannerId;	// Fow now coding just for Android
		
	    // Only one banner is ever made; a later call keeps the existing one.
	    if (bannerView == null)
	    {
	        AdSize adSize = GoogleMobileAds.Api.AdSize.Banner;
	        
	        // Wide screens of more than 700 pixels get a smart banner, narrower ones a fixed
	        // banner.
	        if (Screen.width > 700) {
	        	adSize = GoogleMobileAds.Api.AdSize.SmartBanner;
	        }
	        
	        // Create a banner at the bottom of the screen.
	        bannerView = new BannerView(adId, adSize, AdPosition.Bottom);
	        
	        // Load a banner ad.
	        bannerView.LoadAd(createAdRequest());
	    }
	}
	
	/// <summary>
	/// Each call destroys the old ad object, makes a new one and attaches its own closed handler, so
	/// a new ad is loaded after each show.
	/// </summary>
	public void RequestInterstitial()
	{
		string adUnitId = androidInterstitialId;
	    if (interstitial != null)
	    {
	        interstitial.Destroy();
	    }
	    // Create an interstitial.
	    interstitial = new InterstitialAd(adUnitId);
		interstitial.OnAdClosed += HandleInterstitialClosed;
	    // Load the interstitial with the request.
	    interstitial.LoadAd(createAdRequest());
	}
	
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder().Build();
	}
	
	//only call this when the game is showing
	public void ShowInterstitial() {
		// When no ad is loaded yet, this turn shows nothing and a new load is started for a later
		// turn.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		} else {
	        RequestInterstitial();
			print("Interstitial is not ready yet.");
		}
	}
	
	//gets called when the interstitial is closed
	public void HandleInterstitialClosed(object sender, System.EventArgs args) {
		RequestInterstitial();
	}
}
