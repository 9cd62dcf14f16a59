// Stand-in for the Play Games sign-in service (not its code). There is no Play Games service here:
// Activate makes this platform Social.Active, and Authenticate always answers false.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }

        public ILocalUser localUser => this;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            instance = instance ?? new PlayGamesPlatform();
            Social.Active = instance;
            return instance;
        }

        public void SetDefaultLeaderboardForUI(string leaderboardId)
        {
        }

        public void Authenticate(Action<bool> callback)
        {
            callback(false);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() => this;

            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}
