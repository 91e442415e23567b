using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines an ad client that client must be able to satisfy.
    internal interface IBannerClient
    {
        /// <summary>
        /// Events the banner raises over an ad's life, from load or load failure through opening,
        /// closing and leaving the app.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the banner view.
        void ShowBannerView();

        // Hides the banner view.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}
