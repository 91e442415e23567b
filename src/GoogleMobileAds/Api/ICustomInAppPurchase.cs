namespace GoogleMobileAds.Api
{
    // Custom InApp Purchase interface.
    public interface ICustomInAppPurchase
    {
        // Get product id for current custom purchase.
        string ProductId { get; }

        // Record the current purchase state, so that google mobile ads sdk could find
        // the ad / product recall relationship.
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
