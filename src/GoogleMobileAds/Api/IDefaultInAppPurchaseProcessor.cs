namespace GoogleMobileAds.Api
{
    // Default in-app purchase status processor.
    public interface IDefaultInAppPurchaseProcessor
    {
        // Process the default in-app product.
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Reports whether a purchase for the given sku should be accepted as valid.
        /// </summary>
        bool IsValidPurchase(string sku);

        // Gets the public android key used for purchase transaction validation. It will be same as what
        // is found in the In App Billing section of the developer console.
        string AndroidPublicKey { get; }
    }
}
