namespace GoogleMobileAds.Api
{
    // Result for Default In-app Purchase.
    public interface IInAppPurchaseResult
    {
        // Gets the product id of the product purchased.
        string ProductId { get; }

        // Finish the purchase process, which guarantee the callback be called with specified product id.
        void FinishPurchase();
    }
}
