namespace GoogleMobileAds.Api
{
    // Gender of the user.
    public enum Gender
    {
        /// <summary>
        /// Unknown is zero, so it is the default for an unset field.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
