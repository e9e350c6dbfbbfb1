// Stand-in for the Google Play Games sign-in and achievements service: nothing leaves this machine.
// Each report is printed, and succeeds only for a signed-in player.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public PlayGamesLocalUser localUser { get; } = new PlayGamesLocalUser();

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("(achievement " + achievementID + ": " + progress + "%)");
            callback(localUser.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("(score " + score + " on " + board + ")");
            callback(localUser.authenticated);
        }
    }

    public class PlayGamesLocalUser
    {
        /// <summary>A test sets it to false to play a signed-out player.</summary>
        public bool authenticated { get; set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}
