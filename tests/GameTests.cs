using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program anew, with no saved data.
public class GameTests
{
    /// <summary>
    /// Console output is captured here so tests can check the printed log.
    /// </summary>
    readonly StringWriter console = new();
    /// <summary>
    /// The first pin scores and the second hits a head, costing one of two lives. After a second to
    /// reload, the third hits a head with no life left, which is a death.
    /// </summary>
    static readonly string[] Die = { "click Shoot Button", "target", "click Shoot Button", "head", "wait 1", "click Shoot Button", "head" };
    /// <summary>
    /// After a death, a finished ad gives a life back, and the next head hit is another death.
    /// </summary>
    static readonly string[] DieAgain = { "click WatchAd Button", "wait 1", "click Shoot Button", "head" };
    static UserDataManager Data => UserDataManager.instance;
    static GameManager Manager => GameManager.instance;
    static string Scene => SceneManager.GetActiveScene().name;
    string Log => console.ToString();

    /// <summary>
    /// Tests share global state, so each one quits the engine and deletes the prefs file, and they
    /// run one at a time.
    /// </summary>
    public GameTests()
    {
        Engine.Quit();
        File.Delete("PlayerPrefs.txt");
        PlayGamesPlatform.Instance.localUser.authenticated = false;
        Console.SetOut(console);
    }

    static void Start(int scene = 0, int gold = 0, int highScore = 0)
    {
        // These are saved before Boot so the managers load them.
        PlayerPrefs.SetInt("Gold", gold);
        PlayerPrefs.SetInt("HighScore", highScore);
        Program.Boot(scene);
    }

    static void Act(params string[] lines) => Array.ForEach(lines, Program.Act);
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static bool On(string name) => GameObject.Find(name).GetComponent<Button>().interactable;
    static float Alpha(string name) => GameObject.Find(name).GetComponent<CanvasGroup>().alpha;

    [Fact]
    public void StartKeepsTheManagersAndBeginsARun()
    {
        Start(gold: 7, highScore: 9);
        Assert.Contains("(ads initialized", Log);
        Assert.True(PlayGamesPlatform.Instance.localUser.authenticated);
        Assert.Equal((0, 2, 0), (Data.Score, Data.Lives, Data.DeathCount));
        Assert.Equal(-3, Assert.Single(Manager.PinsList).Pin_go.transform.position.y);
        Assert.Equal(("7", "9"), (Text("Gold Text"), Text("HighScore Text")));
        var audio = AudioManager.instance;
        new GameObject("AudioManager").AddComponent<AudioManager>();
        new GameObject("UserDataManager").AddComponent<UserDataManager>();
        // After a frame the extra managers are gone, and the first ones survive loading scene 1.
        Act("wait 0");
        Assert.Single(Object.FindObjectsOfType<AudioManager>());
        Assert.Single(Object.FindObjectsOfType<UserDataManager>());
        SceneManager.LoadScene(1);
        Act("wait 0");
        Assert.True(audio != null && audio == AudioManager.instance);
    }

    [Fact]
    public void TheCircleSpinsAndTakesANewSpeedEveryThreeSeconds()
    {
        Start();
        var circle = GameObject.Find("Circle").GetComponent<CircleScript>();
        var angle = circle.transform.rotation.eulerAngles.z;
        Act("wait 2.5");
        // Speed 50 over 161 frames gives 50 × 161 / 64 ≈ 125.8 degrees.
        Assert.Equal(angle + 50 * 161 * Program.FrameTime, circle.transform.rotation.eulerAngles.z, 3);
        var field = typeof(CircleScript).GetField("rotationSpeed", BindingFlags.Instance | BindingFlags.NonPublic);
        // 400 draws, one every 3 seconds. Speeds run from 50 to 149 and are negative exactly at 75
        // or below.
        var speeds = Enumerable.Range(0, 400).Select(_ => { Act("wait 3"); return (float)field.GetValue(circle); }).ToList();
        Assert.All(speeds, speed => Assert.InRange(Math.Abs(speed), 50, 149));
        Assert.All(speeds, speed => Assert.Equal(Math.Abs(speed) <= 75, speed < 0));
        Assert.True(speeds.Distinct().Count() > 10);
    }

    [Fact]
    public void ShootFiresTheWaitingPin()
    {
        Start();
        Act("click Shoot Button");
        Assert.True(Manager.PinsList[0].IsMovingForward);
    }

    [Fact]
    public void APinThatReachesTheCircleSticksAndScores()
    {
        Start();
        Act("click Shoot Button", "target");
        var pin = Manager.PinsList[0];
        Assert.Equal(GameObject.Find("Circle").transform, pin.Pin_go.transform.parent);
        Assert.False(pin.IsMovingForward || pin.PinHead_col.enabled);
        Assert.Equal(Vector2.zero, pin.Pin_rb.velocity);
        Assert.Equal((1, 2), (Data.Score, Manager.PinsList.Count));
    }

    [Theory]
    [InlineData("on", true)]
    [InlineData("off", false)]
    public void AStrikeWithALifeToSpareCostsALife(string vibrate, bool vibrates)
    {
        Start();
        Act("vibrate " + vibrate, "click Shoot Button", "target", "click Shoot Button", "head");
        Assert.False(On("Shoot Button"));
        Assert.True(Alpha("RedHit Panel") > 0);
        Assert.Equal(vibrates, Log.Contains("vibrates"));
        Assert.Equal((1, 2), (Data.Lives, Manager.PinsList.Count));
        // The pin that struck drops away.
        Assert.True(Manager.PinsList[1].Pin_rb.velocity.y < 0);
        Act("wait 1");
        // After a second the red panel is gone and a third pin waits.
        Assert.Equal((3, 0f), (Manager.PinsList.Count, Alpha("RedHit Panel")));
        Assert.True(On("Shoot Button"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void DeathsOneToThreeShowThePanelAndTheFourthEndsTheGame(int scene)
    {
        Start(scene);
        Act(Die);
        Assert.Equal((0, 1, 1f), (Data.Lives, Data.DeathCount, Alpha("DeathPanel")));
        Assert.Equal(("SCORE: 1", "RETRIES LEFT: 2"), (Text("DeathScore Text"), Text("Retry Text")));
        Assert.False(On("SpendGold Button"));
        Act(DieAgain);
        Assert.Equal("RETRIES LEFT: 1", Text("Retry Text"));
        Act(DieAgain);
        // At the third death the retries text still reads 1, and the fourth death loads Game Over.
        Assert.Equal((3, "RETRIES LEFT: 1"), (Data.DeathCount, Text("Retry Text")));
        Act(DieAgain);
        Assert.Equal("Game Over", Scene);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnAdWatchedToTheEndContinuesAndASkippedOneEndsTheGame(bool skip)
    {
        Start();
        Act(Die);
        // "wait 0", like "skip", runs one frame, so both cases run the same number of frames.
        Act(skip ? "skip" : "wait 0", "click WatchAd Button");
        Assert.Equal(skip ? "Game Over" : "Gameplay Mode1", Scene);
        if (skip) return;
        Assert.Equal((1, 0f), (Data.Lives, Alpha("DeathPanel")));
        Act("wait 1", "click Shoot Button");
        Assert.True(Manager.PinsList.Last().IsMovingForward);
    }

    [Theory]
    [InlineData(100, true)]
    [InlineData(99, false)]
    public void GoldBuysALifeOnlyAtAHundred(int gold, bool continues)
    {
        Start(gold: gold);
        Act(Die);
        Assert.Equal(continues, On("SpendGold Button"));
        Act("click SpendGold Button");
        // A direct call skips the button check, so at 99 gold the method itself must refuse.
        GameObject.Find("DeathPanel").GetComponent<DeathMenuScript>().SpendGoldToContinue();
        Assert.Equal((continues ? 0 : 99, continues ? 1 : 0), (Data.Gold, Data.Lives));
        Assert.Equal(continues ? 0 : 1, Alpha("DeathPanel"));
        Act("wait 1");
        Assert.Equal(continues, On("Shoot Button"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void EndingTheGameFromThePanelLoadsGameOver(int scene)
    {
        Start(scene);
        Act(Die);
        Act("click EndGame Button");
        Assert.Equal("Game Over", Scene);
    }

    [Fact]
    public void GameOverTurnsTheScoreIntoGoldAndReportsIt()
    {
        Start(gold: 5, highScore: 39);
        // 40 hits plus the one in Die score 41, beating 39, and gold becomes 5 + 41 = 46.
        for (var i = 0; i < 40; i++) Act("click Shoot Button", "target");
        Act(Die);
        Act("click EndGame Button");
        Assert.Equal(("41", "41"), (Text("Score Text"), Text("HighScore Text")));
        var reports = new[] { GPGSIds.achievement_nice__round, GPGSIds.achievement_a_welcomed_unlock, GPGSIds.achievement_looks_like_your_arm_still_works, "score 41 on" };
        Assert.All(reports, report => Assert.Contains(report, Log));
        // Booting again without deleting the prefs file shows that gold and high score were saved.
        Engine.Quit();
        Program.Boot(0);
        Assert.Equal(("46", "41"), (Text("Gold Text"), Text("HighScore Text")));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void GameOverKeepsABetterHighScoreAndReportsOnlyForASignedInPlayer(bool signedIn)
    {
        Start(highScore: 50);
        PlayGamesPlatform.Instance.localUser.authenticated = signedIn;
        for (var i = 0; i < 10; i++) Act("click Shoot Button", "target");
        Act(Die);
        Act("click EndGame Button");
        // At 11 points the high score stays 50 and its text is left unset.
        Assert.Equal((50, null), (Data.HighScore, Text("HighScore Text")));
        // Reports go out only for a signed-in player, and the leaderboard gets the kept 50.
        Assert.Equal((signedIn, signedIn), (Log.Contains(GPGSIds.achievement_nice__round), Log.Contains("score 50 on")));
        Assert.DoesNotContain(GPGSIds.achievement_a_welcomed_unlock, Log);
    }

    [Fact]
    public void SoundEffectsPlayAtTheOptionsVolumeUnlessTurnedOff()
    {
        Start();
        // Volume 0.5 applies to the sounds that follow, and with effects off nothing plays.
        Act("play Shoot", "volume 0.5", "play Hit", "fx off", "play Click");
        Assert.Contains("(sound Shoot plays at volume 1)", Log);
        Assert.Contains("(sound Hit plays at volume 0.5)", Log);
        Assert.DoesNotContain("sound Click", Log);
    }
}
