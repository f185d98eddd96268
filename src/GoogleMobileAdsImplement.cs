/*
 * Keeps one persistent object that loads and shows Google Mobile Ads banner and interstitial ads,
 * and can also show a Unity ad. Awake keeps the first instance across scene loads, destroys any
 * later copy and requests a banner. Start then requests an interstitial, requests the banner
 * again, shows it, and shows interstitials first after 4 seconds and then every 45 seconds. Each
 * request method destroys the ad object it replaces, wires handlers that mostly just log, and
 * loads it with a request from createAdRequest.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GoogleMobileAdsImplement : MonoBehaviour
{
    public Text CallBacks;
    private BannerView bannerView;

    private InterstitialAd interstitial;

    /// <summary>
    /// Cached result of the Instance lookup; Awake never assigns it, so it stays null until
    /// Instance is first read.
    /// </summary>
    public static GoogleMobileAdsImplement myInstance = null;

    /// <summary>
    /// Hex colour without a leading '#', sent as the "color_bg" extra; changing it affects only
    /// requests built afterwards.
    /// </summary>
    public string adBackgroundColor = "9B30FF";

    /// <summary>
    /// Static, so it stays true after the first Awake for the rest of the run; every later
    /// instance, such as one from reloading a scene, destroys itself.
    /// </summary>
    private static bool objCreated = false;

    /// <summary>
    /// Finds the object in the loaded scenes on first use and caches it; returns null if none
    /// exists yet.
    /// </summary>
    public static GoogleMobileAdsImplement Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(GoogleMobileAdsImplement)) as GoogleMobileAdsImplement;
            }
            return myInstance;

        }
    }

    void Awake()
    {

        if (!objCreated)
        {
            DontDestroyOnLoad(gameObject);
            objCreated = true;
        }
        else
        {
            // Returning here keeps the duplicate from creating a banner of its own before it is
            // removed.
            Destroy(this.gameObject);
            return;
        }
        this.RequestBanner();
    }

    // Use this for initialization
    void Start()
    {

        this.RequestInterstitial();
        // This second request destroys the banner created in Awake and replaces it, so the banner
        // shown below is this newer one.
        this.RequestBanner();
        this.ShowBanner();
        // Started by name so StopCoroutine("ShowAD") can stop it; together with the Invoke below,
        // interstitials show at about 4s, 45s, 90s, 135s and so on.
        StartCoroutine("ShowAD", 45f);
        Invoke("ShowInterstitial", 4);
    }

 /// <summary>
 /// Waits sec seconds, shows an interstitial, then starts itself again with 45, so only the first
 /// delay follows the argument.
 /// </summary>
 System.Collections.IEnumerator ShowAD(float sec)
    {
        yield return new WaitForSeconds(sec);
        this.ShowInterstitial();
        StartCoroutine("ShowAD", 45f);
    }

    public void ShowUnityAds()
    {
        Advertisement.Show();
    }




    public void ShowInterstitial()
    {

        this.interstitial.Show();
        // Builds and starts loading the next interstitial right after Show, replacing the object
        // just shown.
        RequestInterstitial();
        Debug.Log("/////////////////////////////innnnnnnnnnnnnnnttttttttttttttterf");

    }

    public void ShowBanner()
    {
        this.bannerView.Show();

    }
    public void HideBanner()
    {
        print("Admob- Hide Banner Ad");
        // Guarded because Hide may be called before any banner exists.
        if (this.bannerView != null)
        {
            this.bannerView.Hide();
        }
    }


    private void RequestBanner()
    {
        

        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID";
        if (this.bannerView != null)
        {
            this.bannerView.Destroy();
        }
        // SmartBanner takes the screen width, anchored at the bottom edge.
        this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        bannerView.AdLoaded += this.HandleAdLoaded;
        bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
        bannerView.AdOpened += this.HandleAdOpened;
        bannerView.AdClosing += this.HandleAdClosing;
        bannerView.AdClosed += this.HandleAdClosed;
        bannerView.AdLeftApplication += this.HandleAdLeftApplication;
        this.bannerView.LoadAd(this.createAdRequest());
    }

    private void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID";
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }
        this.interstitial = new InterstitialAd(adUnitId);

        this.interstitial.AdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.AdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.AdOpened += this.HandleInterstitialOpened;
        this.interstitial.AdClosing += this.HandleInterstitialClosing;
        this.interstitial.AdClosed += this.HandleInterstitialClosed;
        this.interstitial.AdLeftApplication += this.HandleInterstitialLeftApplication;
        this.interstitial.LoadAd(this.createAdRequest());
    }

    /// <summary>
    /// Every banner and interstitial request shares these settings: two test-device IDs, a "game"
    /// keyword, fixed gender and birthday targeting, not child-directed, and the background colour
    /// extra.
    /// </summary>
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice("SIMULATOR").AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", this.adBackgroundColor)
            .Build();
    }

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("Admob- HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("Admob- HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("Admob- HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print("Admob- HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("Admob- HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("Admob- HandleAdLeftApplication event received");
    }

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("Admob- HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("Admob- HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("Admob- HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("Admob- HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("Admob- HandleInterstitialClosed event received");
        // Reloads the same interstitial object so another ad is ready after this one is dismissed.
        interstitial.LoadAd(this.createAdRequest());
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("Admob- HandleInterstitialLeftApplication event received");
    }

    #endregion
}
