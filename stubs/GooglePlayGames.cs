// Stand-in for the Google Play Games sign-in and achievements service: nothing leaves this machine.
// Each report is printed, and succeeds only for a signed-in player.
using System;

namespace GooglePlayGames;

public class PlayGamesPlatform
{
    public static PlayGamesPlatform Instance { get; } = new();
    public LocalUser localUser { get; } = new();

    public void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
        Report("achievement " + achievementID + ": " + progress + "%", callback);

    public void ReportScore(long score, string board, Action<bool> callback) => Report("score " + score + " on " + board, callback);

    void Report(string report, Action<bool> callback)
    {
        Console.WriteLine("(" + report + ")");
        callback(localUser.authenticated);
    }

    public class LocalUser
    {
        // A test sets it to false to play a signed-out player.
        public bool authenticated;

        public void Authenticate(Action<bool> callback) => callback(authenticated = true);
    }
}
