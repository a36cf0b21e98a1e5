// Stand-in for the Google Play Games plugin for Unity's DataSource.
namespace GooglePlayGames.BasicApi
{
    /// <summary>Where a saved game is read from.</summary>
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}
