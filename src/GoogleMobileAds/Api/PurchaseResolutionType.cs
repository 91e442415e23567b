namespace GoogleMobileAds.Api
{
    // Resolution type for a given purchase.
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Failure is zero, so an unset resolution reads as Failure.
        /// </summary>
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }
}
