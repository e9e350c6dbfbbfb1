// The start: the engine's part. It builds the scenes, runs the frames and plays typed actions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Sixty-four frames per game second, so "wait 1" runs 64 frames.
    /// </summary>
    public const float FrameTime = 1f / 64;

    public static void Main(string[] args)
    {
        Boot(args.Length > 0 ? int.Parse(args[0]) : 0);
        // The visible state is printed after every line, and the loop stops when input ends.
        for (string line; (line = Console.ReadLine()) != null; Show())
        {
            // A bad line is printed and the loop goes on. GetBaseException unwraps errors thrown
            // through reflection calls.
            try { Act(line); }
            catch (Exception e) { Console.WriteLine(e.GetBaseException()); }
        }
    }

    // The objects that the boot scene keeps, then the scene at that build index.
    public static void Boot(int scene)
    {
        New<UserDataManager>("UserDataManager");
        // These names match the argument of the "play" action.
        New<AudioManager>("AudioManager").sounds = new[] { "Shoot", "Hit", "Click" }
            .Select(name => new SoundModel { name = name, clip = new AudioClip { name = name }, volume = 1, pitch = 1 }).ToArray();
        New<AdsManager>("AdsManager");
        New<GooglePlayScript>("GooglePlayScript");
        // Build indices: 0 and 1 are gameplay, 2 is game over.
        SceneManager.scenes = new (string, Action)[] { ("Gameplay Mode1", Gameplay), ("Gameplay Mode2", Gameplay), ("Game Over", GameOver) };
        // The managers get a frame before the first scene loads.
        Engine.Frame(FrameTime);
        SceneManager.LoadScene(scene);
        // This frame starts the scene's objects before the first Show.
        Engine.Frame(FrameTime);
        Show();
    }

    static T New<T>(string name, Component parent = null) where T : Component, new()
    {
        var go = new GameObject(name);
        // With no parent, the object sits at the root.
        go.transform.SetParent(parent?.transform);
        return go.AddComponent<T>();
    }

    // Both panels start hidden, their CanvasGroups at alpha 0.
    static void Gameplay()
    {
        New<Text>("Gold Text");
        New<Text>("HighScore Text");
        New<GameplayScore>("Score");
        // Contact uses this collider for a "target" hit.
        New<CircleScript>("Circle").gameObject.AddComponent<CircleCollider2D>();
        New<Button>("Shoot Button");
        var redHitPanel = New<CanvasGroup>("RedHit Panel").gameObject;
        var menu = New<CanvasGroup>("DeathPanel").gameObject.AddComponent<DeathMenuScript>();
        menu.myPanel = menu.gameObject;
        // Children of the death panel are hidden while its alpha is 0, as Shown checks.
        menu.scoreText = New<Text>("DeathScore Text", menu);
        menu.retryText = New<Text>("Retry Text", menu);
        New<Button>("SpendGold Button", menu).onClick.AddListener(menu.SpendGoldToContinue);
        New<Button>("WatchAd Button", menu).onClick.AddListener(menu.WatchAd);
        New<Button>("EndGame Button", menu).onClick.AddListener(menu.EndGame);
        // This is an inactive pin template, handed to GameManager as pinPrefab.
        var pin = New<Rigidbody2D>("Pin").gameObject;
        var pinHead = pin.AddComponent<CircleCollider2D>();
        pin.AddComponent<PinMovmentScript>();
        pin.SetActive(false);
        var manager = New<GameManager>("GameManager");
        // The tests expect the waiting pin at y -3.
        manager.transform.position = new Vector3(0, -3, 0);
        // These fields are private, so a renamed field makes GetField return null and the boot
        // throw.
        foreach (var (field, value) in new (string, object)[] { ("pinPrefab", pin), ("redHitPanel", redHitPanel), ("pinHeadCollider", pinHead) })
        {
            typeof(GameManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, value);
        }
    }

    static void GameOver()
    {
        New<Text>("Score Text");
        New<Text>("HighScore Text");
        New<GameOverScore>("GameOverScore");
    }

    // One typed action, then a frame.
    public static void Act(string line)
    {
        // Only the first space splits, so "click Shoot Button" gives "Shoot Button". A lone word
        // is its own argument.
        var words = line.Trim().Split(' ', 2);
        var argument = words.Last();
        switch (words[0])
        {
            case "click":
                var button = GameObject.Find(argument)?.GetComponent<Button>();
                // A click counts only on an enabled button whose panel is shown, as for a player.
                if (button != null && button.interactable && Shown(button.gameObject)) button.onClick.Invoke();
                break;
            case "target":
            case "head":
                Contact(words[0] == "head");
                break;
            case "wait":
                // "wait 2.5" runs 160 frames here and 161 with the frame below. "wait 0" runs none
                // here.
                for (var frames = Math.Round(float.Parse(argument) / FrameTime); frames > 0; frames--) Engine.Frame(FrameTime);
                break;
            case "skip":
                Advertisement.nextResult = ShowResult.Skipped;
                break;
            case "play":
                AudioManager.instance.PlayFX(argument);
                break;
            case "volume":
                UserDataManager.instance.GameOptions.volume = float.Parse(argument);
                AudioManager.instance.ChangeVolume();
                break;
            case "fx":
                // Any word but "on" turns it off.
                UserDataManager.instance.GameOptions.isSoundFXEnabled = argument == "on";
                break;
            case "vibrate":
                UserDataManager.instance.GameOptions.isVibrateEnabled = argument == "on";
                break;
            default:
                Console.WriteLine("unknown action: " + line);
                break;
        }
        Engine.Frame(FrameTime);
    }

    // The physics engine's contact of the flying pin with the circle, or with the head of a pin in it.
    static void Contact(bool head)
    {
        // Outside gameplay scenes there is no GameManager, so contacts do nothing.
        if (GameManager.instance == null) return;
        var flying = GameManager.instance.PinsList.Find(pin => pin.IsMovingForward);
        // A head contact uses the first touched pin's head collider.
        var other = head ? GameManager.instance.PinsList.Find(pin => pin.IsTouched)?.PinHead_col : GameObject.Find("Circle").GetComponent<Collider2D>();
        if (flying == null || other == null) return;
        // The handler is private, so it is called by reflection, as the physics engine would call
        // it.
        typeof(PinMovmentScript).GetMethod("OnTriggerEnter2D", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(flying.Pin_go.GetComponent<PinMovmentScript>(), new object[] { other });
    }

    static bool Shown(GameObject go)
    {
        var panel = go.transform.parent?.GetComponent<CanvasGroup>();
        // Only the direct parent's CanvasGroup counts. Alpha 0 or a non-interactable group hides
        // the object.
        return panel == null || panel.alpha > 0 && panel.interactable;
    }

    // What the player sees: the scene, its texts, buttons and panels, and the pins in the circle.
    static void Show()
    {
        var seen = new List<string> { SceneManager.GetActiveScene().name };
        foreach (var go in Object.FindObjectsOfType<GameObject>().Where(Shown))
        {
            var text = go.GetComponent<Text>();
            var button = go.GetComponent<Button>();
            var panel = go.GetComponent<CanvasGroup>();
            if (text != null) seen.Add(go.name + ": " + text.text);
            if (button != null) seen.Add(go.name + (button.interactable ? ": on" : ": off"));
            if (panel != null && panel.alpha > 0) seen.Add(go.name + " shown");
            if (go.GetComponent<CircleScript>() != null)
            {
                // Pins stuck in the circle are its direct children.
                seen.Add("pins in the circle: " + Object.FindObjectsOfType<GameObject>().Count(pin => pin.transform.parent == go.transform));
            }
        }
        Console.WriteLine(string.Join(" | ", seen));
    }
}
