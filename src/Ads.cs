/*
 * Keeps one persistent ad manager built on the Google Mobile Ads plugin. On the first Start,
 * unless the saved "ads" flag marks ads as removed, it loads a bottom banner and an interstitial.
 * The banner's load event sets bannerLoaded. After that, Update shows the banner only in the Main
 * scene and hides it everywhere else. Each closed interstitial is destroyed and replaced by a new
 * request.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using System;

public class Ads : MonoBehaviour
{

    private InterstitialAd interstitial;
    private BannerView bannerView;
    public bool adremoved;
    /// <summary>
    /// Set by the first Ads to run Start; any later copy destroys its own GameObject.
    /// </summary>
    public static Ads instance = null;
    public bool bannerLoaded;
    public string androidbannerId;
    public string androidInterstitialId;
    public string iosInterstitialId;
    public string iosBannerId;
    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;
            // GetInt returns 0 for a missing key, so ads load unless 10 was saved under "ads".
            adremoved = PlayerPrefs.GetInt("ads") == 10;
            if (!adremoved)
            {
                RequestBanner();
                RequestInterstitial();
            }
        }
        else
            Destroy(gameObject);

        DontDestroyOnLoad(instance);
    }


    private void RequestBanner()
    {
        // Overwrites whatever value the Inspector set for this public field.
        androidbannerId = "ca-app-pub-0000000000000000/0000000000";
        bannerView = new BannerView(androidbannerId, AdSize.Banner, AdPosition.Bottom);
        // When loading completes, ShowBanner sets bannerLoaded; Update does the actual showing.
        bannerView.OnAdLoaded += ShowBanner;
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }


    public void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-0000000000000000/1111111111";
        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
     
       
        // On close, FullScreenAdClosed destroys this ad and calls this method again, so a fresh
        // interstitial starts loading after each close.
        interstitial.OnAdClosed+=FullScreenAdClosed;
    }
    void  Update(){
   	 	// The banner is neither shown nor hidden until its load event has fired.
   	 	if (!bannerLoaded)
    		return;
    	string name = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    	if (name == "Main") {
    		// show the banner
    		bannerView.Show ();
    	} else {
    		// hide the banner
    		bannerView.Hide ();
    	}
    }
    public void ShowInterstitial()
    {
        // Does nothing if the ad has not finished loading yet.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void ShowBanner(object sender, EventArgs args)
    {
        Debug.Log("Banner Loaded and goindg to show");
        bannerLoaded = true;
    }

    public void FullScreenAdClosed(object sender, EventArgs args){
        interstitial.Destroy();
        RequestInterstitial();
    }


}
