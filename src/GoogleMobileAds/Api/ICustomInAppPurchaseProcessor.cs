namespace GoogleMobileAds.Api
{
    // Processor interface for Custom In-app purchase.
    public interface ICustomInAppPurchaseProcessor
    {
        // Process the custom in-app product.
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
