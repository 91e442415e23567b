using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines an ad loader interface client must be able to satisfy.
    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Raised when a load fails; the args carry the failure details.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad.
        void LoadAd(AdRequest request);
    }
}
