using GoogleMobileAds.Api;
using System;

#if UNITY_EDITOR_WIN
#endif

namespace GoogleMobileAds.Common
{
    // Defines the required functionality a banner view must provide for all native platforms.
    internal interface IBannerClient
    {
        // Events and delegates occur within the publishers application context
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;
        
        // Creates and loads banner.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Methods for hiding and showing this banner.
        void ShowBannerView();
        void HideBannerView();

        // Clean up resources allocated by the banner instance.
        void DestroyBannerView();
    }
}
