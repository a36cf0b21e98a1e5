// Stand-in for the Google Play Games plugin for Unity's PlayGamesClientConfiguration.
namespace GooglePlayGames.BasicApi
{
    /// <summary>How the Play Games client is set up.</summary>
    public struct PlayGamesClientConfiguration
    {
        internal static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        readonly bool enableSavedGames;

        PlayGamesClientConfiguration(Builder builder)
        {
            enableSavedGames = builder.HasEnableSaveGames();
        }

        public class Builder
        {
            bool enableSaveGames;

            public Builder EnableSavedGames()
            {
                enableSaveGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(this);
            }

            internal bool HasEnableSaveGames()
            {
                return enableSaveGames;
            }
        }
    }
}
