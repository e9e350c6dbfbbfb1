// Stand-in for the Unity Ads service: no ad is fetched or shown. Show ends at once with the result
// that the start chose, by default an ad watched to the end.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions { public Action<ShowResult> resultCallback; }

public static class Advertisement
{
    // How the next ad ends: the start sets it, and each ad puts it back to Finished.
    public static ShowResult nextResult = ShowResult.Finished;

    public static void Initialize(string gameId) => Console.WriteLine("(ads initialized for " + gameId + ")");

    public static void Show(string placementId, ShowOptions showOptions)
    {
        var result = nextResult;
        nextResult = ShowResult.Finished;
        Console.WriteLine("(ad " + placementId + ": " + result + ")");
        showOptions.resultCallback(result);
    }
}
