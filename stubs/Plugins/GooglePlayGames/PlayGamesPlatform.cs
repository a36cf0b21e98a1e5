// Stand-in for the Google Play Games plugin for Unity's PlayGamesPlatform.
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
    /// <summary>The Play Games service. Nobody is ever signed in, so every saved-game call answers AuthenticationError.</summary>
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;
        static PlayGamesClientConfiguration configuration = PlayGamesClientConfiguration.DefaultConfiguration;

        readonly ISavedGameClient savedGameClient = new SignedOutSavedGameClient();
        bool activated;

        PlayGamesPlatform()
        {
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        /// <summary>Sets the configuration the instance runs with.</summary>
        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            configuration = config;
        }

        /// <summary>Makes Play Games the active social platform.</summary>
        public static PlayGamesPlatform Activate()
        {
            Instance.activated = true;
            return Instance;
        }

        /// <summary>Signs the user out (nobody is signed in).</summary>
        public void SignOut()
        {
        }

        public ISavedGameClient SavedGame
        {
            get { return savedGameClient; }
        }
    }
}
