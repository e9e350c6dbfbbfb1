// The start: it does the engine's part and no more. It builds the scenes as the editor would, runs the
// frames, and turns typed lines into the player's taps, the physics contacts and the options.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public const float FrameTime = 1f / 64;

    public static void Main(string[] args)
    {
        Boot(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Act(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetBaseException());
            }
            Show();
        }
    }

    /// <summary>The objects the boot scene keeps, then the scene at that build index.</summary>
    public static void Boot(int scene)
    {
        new GameObject("UserDataManager").AddComponent<UserDataManager>();
        new GameObject("AudioManager").AddComponent<AudioManager>().sounds = new[] { "Shoot", "Hit", "Click" }
            .Select(name => new SoundModel { name = name, clip = new AudioClip { name = name }, volume = 1, pitch = 1 })
            .ToArray();
        new GameObject("AdsManager").AddComponent<AdsManager>();
        new GameObject("GooglePlayScript").AddComponent<GooglePlayScript>();
        SceneManager.scenes = new (string, Action)[] { ("Gameplay Mode1", Gameplay), ("Gameplay Mode2", Gameplay), ("Game Over", GameOver) };
        Engine.Frame(FrameTime);
        SceneManager.LoadScene(scene);
        Engine.Frame(FrameTime);
        Show();
    }

    static void Gameplay()
    {
        NewText("Gold Text", null);
        NewText("HighScore Text", null);
        new GameObject("Score").AddComponent<GameplayScore>();
        var circle = new GameObject("Circle");
        circle.AddComponent<CircleScript>();
        circle.AddComponent<CircleCollider2D>();
        new GameObject("Shoot Button").AddComponent<Button>();

        // Both panels start hidden: their CanvasGroups are at alpha 0, not interactable.
        var redHitPanel = new GameObject("RedHit Panel");
        redHitPanel.AddComponent<CanvasGroup>();
        var deathPanel = new GameObject("DeathPanel");
        deathPanel.AddComponent<CanvasGroup>();
        var menu = deathPanel.AddComponent<DeathMenuScript>();
        menu.myPanel = deathPanel;
        menu.scoreText = NewText("DeathScore Text", deathPanel);
        menu.retryText = NewText("Retry Text", deathPanel);
        NewButton("SpendGold Button", deathPanel, menu.SpendGoldToContinue);
        NewButton("WatchAd Button", deathPanel, menu.WatchAd);
        NewButton("EndGame Button", deathPanel, menu.EndGame);

        var pin = new GameObject("Pin");
        pin.AddComponent<Rigidbody2D>();
        pin.AddComponent<CircleCollider2D>();
        pin.AddComponent<PinMovmentScript>();
        pin.SetActive(false);

        var manager = new GameObject("GameManager");
        manager.transform.position = new Vector3(0, -3, 0);
        var gameManager = manager.AddComponent<GameManager>();
        Serialize(gameManager, "pinPrefab", pin);
        Serialize(gameManager, "redHitPanel", redHitPanel);
        Serialize(gameManager, "pinHeadCollider", pin.GetComponent<CircleCollider2D>());
    }

    static void GameOver()
    {
        NewText("Score Text", null);
        NewText("HighScore Text", null);
        new GameObject("GameOverScore").AddComponent<GameOverScore>();
    }

    static Text NewText(string name, GameObject panel)
    {
        var text = new GameObject(name);
        text.transform.SetParent(panel?.transform);
        return text.AddComponent<Text>();
    }

    static void NewButton(string name, GameObject panel, Action onClick)
    {
        var button = new GameObject(name);
        button.transform.SetParent(panel.transform);
        button.AddComponent<Button>().onClick.AddListener(onClick);
    }

    static void Serialize(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    /// <summary>One typed action, then a frame.</summary>
    public static void Act(string line)
    {
        var words = line.Trim().Split(' ', 2);
        var argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                var button = GameObject.Find(argument)?.GetComponent<Button>();
                if (button != null && button.interactable && Shown(button.gameObject))
                {
                    button.onClick.Invoke();
                }
                break;
            case "target":
            case "head":
                Contact(words[0] == "head");
                break;
            case "wait":
                for (var frames = Math.Round(Number(argument) / FrameTime); frames > 0; frames--)
                {
                    Engine.Frame(FrameTime);
                }
                break;
            case "skip":
                Advertisement.nextResult = ShowResult.Skipped;
                break;
            case "play":
                AudioManager.instance.PlayFX(argument);
                break;
            case "volume":
                UserDataManager.instance.GameOptions.volume = Number(argument);
                AudioManager.instance.ChangeVolume();
                break;
            case "fx":
                UserDataManager.instance.GameOptions.isSoundFXEnabled = argument == "on";
                break;
            case "vibrate":
                UserDataManager.instance.GameOptions.isVibrateEnabled = argument == "on";
                break;
            default:
                Console.WriteLine("actions: click NAME, target, head, wait SECONDS, skip, play NAME, volume V, fx on|off, vibrate on|off");
                break;
        }
        Engine.Frame(FrameTime);
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>The physics engine's contact of the flying pin with the circle or with a stuck pin's head.</summary>
    static void Contact(bool head)
    {
        if (GameManager.instance == null) return;
        var flying = GameManager.instance.PinsList.Find(pin => pin.IsMovingForward);
        var stuck = GameManager.instance.PinsList.Find(pin => pin.IsTouched);
        Collider2D other = head ? stuck?.PinHead_col : Object.FindObjectsOfType<CircleScript>()[0].GetComponent<Collider2D>();
        if (flying == null || other == null) return;
        typeof(PinMovmentScript).GetMethod("OnTriggerEnter2D", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(flying.Pin_go.GetComponent<PinMovmentScript>(), new object[] { other });
    }

    static bool Shown(GameObject go)
    {
        var group = go.transform.parent?.GetComponent<CanvasGroup>();
        return group == null || group.alpha > 0 && group.interactable;
    }

    /// <summary>What the player sees: the scene, its texts, buttons and panels, and the pins in the circle.</summary>
    static void Show()
    {
        var seen = new List<string> { SceneManager.GetActiveScene().name };
        foreach (var go in Object.FindObjectsOfType<GameObject>().Where(Shown))
        {
            var text = go.GetComponent<Text>();
            var button = go.GetComponent<Button>();
            var group = go.GetComponent<CanvasGroup>();
            if (text != null) seen.Add(go.name + ": " + text.text);
            if (button != null) seen.Add(go.name + (button.interactable ? ": on" : ": off"));
            if (group != null && group.alpha > 0) seen.Add(go.name + " shown");
            if (go.GetComponent<CircleScript>() != null)
            {
                seen.Add("pins in the circle: " + Object.FindObjectsOfType<GameObject>().Count(pin => pin.transform.parent == go.transform));
            }
        }
        Console.WriteLine(string.Join(" | ", seen));
    }
}
