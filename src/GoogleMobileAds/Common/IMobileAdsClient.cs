namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Takes the app ID, distinct from the per-ad unit IDs used by the ad clients.
    /// </summary>
    public interface IMobileAdsClient {

        /// Initializes the client.
        void Initialize(string appId);
    }
}
