namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The gender of the user an ad is requested for.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so it is the default value zero.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
