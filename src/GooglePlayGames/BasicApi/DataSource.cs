namespace GooglePlayGames.BasicApi
{
    // Where data will come from.
    public enum DataSource
    {
        // Permits retrieving data from local cache.
        ReadCacheOrNetwork,

        // Forces retrieving data from the server.
        ReadNetworkOnly
    }
}
