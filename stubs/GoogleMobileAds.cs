// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): banners and interstitials. No ad
// server is reached: a banner shows once loaded until hidden or destroyed, and no interstitial ever
// loads (as on a device with no ad fill). Each call prints what the SDK was asked.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        /// <summary>Every banner made, oldest first.</summary>
        public static readonly List<BannerView> All = new List<BannerView>();

        public readonly AdPosition Position;
        public bool Shown { get; private set; }
        public bool Destroyed { get; private set; }

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            Position = position;
            All.Add(this);
            Console.WriteLine("Ads: new banner " + position);
        }

        public void LoadAd(AdRequest request) { Say("load"); Shown = !Destroyed; }
        public void Show() { Say("show"); Shown = !Destroyed; }
        public void Hide() { Say("hide"); Shown = false; }
        public void Destroy() { Say("destroy"); Shown = false; Destroyed = true; }

        void Say(string what) { Console.WriteLine("Ads: banner " + Position + " " + what); }
    }

    public class InterstitialAd
    {
        /// <summary>How often the game asked whether an interstitial was ready to show.</summary>
        public static int ShowAsked;

        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { Console.WriteLine("Ads: new interstitial"); }

        public void LoadAd(AdRequest request) { Console.WriteLine("Ads: interstitial load (no fill)"); }

        public bool IsLoaded()
        {
            ShowAsked++;
            Console.WriteLine("Ads: interstitial ready? no");
            return false;
        }

        public void Show() { Console.WriteLine("Ads: interstitial show"); }
        public void Destroy() { Console.WriteLine("Ads: interstitial destroy"); }
    }
}
