// Stand-in for the Google Play Games sign-in and leaderboard service (GooglePlayGames): its configuration and
// activation do nothing here; signing in and scores go through UnityEngine.Social.
namespace GooglePlayGames.BasicApi
{
    public sealed class PlayGamesClientConfiguration
    {
        public sealed class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public static class PlayGamesPlatform
    {
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }

        public static void Activate() { }
    }
}
