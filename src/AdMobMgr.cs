/*
 * Shows Google Mobile Ads banners and interstitials from one object that is kept across scenes.
 * Start subscribes to sceneLoaded and then loads and hides a bottom banner. Each later scene load
 * replaces that banner with a newly loaded one. The interstitial reloads itself: its close handler
 * sets is_close_interstitial and calls RequestInterstitial again, which destroys the old ad and
 * builds a new one.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class AdMobMgr : MonoBehaviour
{
    private BannerView bannerViewTOP;
    private BannerView bannerViewBTM;
    private InterstitialAd interstitial;

    public static AdMobMgr Instance;

    /// <summary>
    /// The closed and failed-to-load handlers set this, and RequestInterstitial clears it at its
    /// end; while it is true, the next request destroys the previous interstitial first.
    /// </summary>
    bool is_close_interstitial;

    // Use this for initialization
    void Start()
    {
        // Only the first instance subscribes to sceneLoaded, so each scene load triggers one
        // banner request.
        if (Instance == null)
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
            Instance = this;
            DontDestroyOnLoad(gameObject);
            RequestBannerBOTTOM();
            HideBanner();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RequestBannerTOP()
    {
        Debug.Log("Admob RequestBannerTOP");
        string adUnitId = "YOUR_TOP_BANNER_AD_UNIT_ID";
        // The previous view is destroyed before it is replaced, so only one top banner exists at a
        // time.
        if (this.bannerViewTOP != null)
        {
            this.bannerViewTOP.Destroy();
        }
        this.bannerViewTOP = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        AdRequest request = new AdRequest.Builder().Build();
        this.bannerViewTOP.LoadAd(request);
    }

    public void RequestBannerBOTTOM()
    {
        string adUnitId = "YOUR_BOTTOM_BANNER_AD_UNIT_ID";
        if (this.bannerViewBTM != null)
        {
            this.bannerViewBTM.Destroy();
        }
        this.bannerViewBTM = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();
        this.bannerViewBTM.LoadAd(request);
    }

    public void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        if (is_close_interstitial)
        {
            this.interstitial.Destroy();
        }

        this.interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder().Build();
          this.interstitial.LoadAd(request); 

        // This check runs straight after LoadAd. An ad that finishes loading later is shown only
        // through ShowInterstitial.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }

        // The handlers are attached to each newly built ad, which keeps the close-and-reload cycle
        // going.
        this.interstitial.OnAdClosed += HandleAdClosed;
        this.interstitial.OnAdFailedToLoad += HandleAdReLoad; 
        is_close_interstitial = false;
    }

    private void HandleAdClosed(object sender, EventArgs e)
    {
        is_close_interstitial = true;
        RequestInterstitial();
    }

    private void HandleAdReLoad(object sender, EventArgs e)
    {
        is_close_interstitial = true;
    }


    public void RequestBanner()
    {
        RequestBannerBOTTOM();
    }

    public void ShowBanner()
    {
        this.bannerViewBTM.Show();
    }

    public void HideBanner()
    {
        this.bannerViewBTM.Hide();
    }

    public void DesBanner()
    {
        this.bannerViewBTM.Destroy();
    }

    public void ShowInterstitial()
    {
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
    }

    public void DesInterstitial()
    {
        this.interstitial.Destroy();
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        RequestBanner();
    }
}
