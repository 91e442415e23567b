using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines a native express ad client.
    internal interface INativeExpressAdClient
    {
        /// <summary>
        /// Event names and signatures match IBannerClient, so the same handler methods can
        /// subscribe to either kind of view.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;
        // Create a NativeExpressAdView with the specified ad unit ID, AdSize and AdPosition.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Load a new Ad.
        void LoadAd(AdRequest request);

        // Show the NativeExpressAdView.
        void ShowNativeExpressAdView();

        // Hide the NativeExpressAdView.
        void HideNativeExpressAdView();

        // Destroy the NativeExpressAdView.
        void DestroyNativeExpressAdView();
    }
}
