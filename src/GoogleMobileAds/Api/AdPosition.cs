namespace GoogleMobileAds.Api
{
    // The position at which to place a banner ad.
    public enum AdPosition
    {
        /// <summary>
        /// Member order sets the underlying integer values, starting at zero for Top.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
