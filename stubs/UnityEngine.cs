// Stand-in for the Unity engine: only the members that the game's scripts call, and Engine, the frame
// loop that the start drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Engine.Frame drives every script through Awake, Start and Update by reflection; each GameObject
/// enters Engine.objects when built, and SceneManager.LoadScene and Engine.Quit empty that list.
/// </summary>
public class SerializeField : Attribute { }

public class Object
{
    internal bool destroyed;
    public string name { get; set; }

    // As in the engine, a destroyed object equals null.
    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    // An active copy of a GameObject and its components, awake at once.
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        // Only a GameObject can be passed here, and a component throws InvalidCastException; Unity
        // instead clones the component's GameObject and returns the matching component.
        var source = (GameObject)(Object)original;
        var copy = new GameObject(source.name + "(Clone)");
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.components.AddRange(source.components.Select(c => c.CopyTo(copy)));
        copy.components.OfType<MonoBehaviour>().ToList().ForEach(Engine.Awake);
        return (T)(Object)copy;
    }

    /// <summary>
    /// The object goes at once, unlike Unity, which delays destruction until after the current
    /// Update loop.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj is Component component) component.gameObject.components.Remove(component);
        if (obj is GameObject go) go.components.ForEach(c => c.destroyed = true);
        Engine.objects.Remove(obj as GameObject);
        obj.destroyed = true;
    }

    public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

    // The GameObjects, or their components, of that type on active objects.
    public static T[] FindObjectsOfType<T>() where T : Object =>
        Engine.objects.Where(g => g.activeSelf).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool kept;
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeSelf && g.name == name);
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    internal Component CopyTo(GameObject owner)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    internal bool awake, started;
    public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine(this, routine));
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Transform parent { get; private set; }
    /// <summary>
    /// Only the field is set, unlike Unity: the parent gains no child, and positions are not made
    /// relative to it.
    /// </summary>
    public void SetParent(Transform p) => parent = p;
}

public record struct Vector2(float x, float y) { public static Vector2 zero => default; }

public record struct Vector3(float x, float y, float z);

// Kept as its euler angles, each in 0..360.
public record struct Quaternion(Vector3 eulerAngles)
{
    public static Quaternion identity => default;
    public static Quaternion Euler(Vector3 e) => new Quaternion(new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)));
    static float Wrap(float angle) => (angle % 360 + 360) % 360;
}

public class Rigidbody2D : Component { public bool isKinematic; public Vector2 velocity; }

public class Collider2D : Behaviour { }

public class CircleCollider2D : Collider2D { }

public class CanvasGroup : Behaviour { public float alpha; public bool interactable, blocksRaycasts; }

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume, pitch;
    public void Play() => Console.WriteLine("(sound " + clip.name + " plays at volume " + volume + ")");
}

public class WaitForSeconds(float seconds) { internal readonly float seconds = seconds; }

public static class Time
{
    internal static float time;
    public static float deltaTime { get; internal set; }
}

public static class Random
{
    static readonly System.Random source = new System.Random();
    public static int Range(int min, int max) => source.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    // A phone's developer console: there is none here to clear.
    public static void ClearDeveloperConsole() { }
}

public static class Handheld { public static void Vibrate() => Console.WriteLine("(the phone vibrates)"); }

// Save keeps them in PlayerPrefs.txt in the working folder, read back at the next start.
public static class PlayerPrefs
{
    internal static Dictionary<string, int> values;

    static Dictionary<string, int> Values => values ??= File.Exists("PlayerPrefs.txt")
        ? File.ReadAllLines("PlayerPrefs.txt").Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
        : new Dictionary<string, int>();

    public static int GetInt(string key) => Values.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => Values[key] = value;
    public static void Save() => File.WriteAllLines("PlayerPrefs.txt", Values.Select(p => p.Key + "=" + p.Value));
}

// The engine's loop. A frame advances the time, runs Awake on active objects not yet awake, then
// Start on those not yet started, then Update, then the coroutines that are due.
public static class Engine
{
    internal static readonly List<GameObject> objects = new();
    static readonly List<Routine> routines = new();
    static int frame;

    internal record Routine(MonoBehaviour owner, IEnumerator steps)
    {
        public float due;
        public int frame;
    }

    public static void Frame(float deltaTime)
    {
        frame++;
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        Each(s => !s.awake, Awake);
        // Start and Update run here even on a script whose enabled is false, unlike Unity, which
        // calls neither until the script is enabled.
        Each(s => !s.started, s => { s.started = true; Call(s, "Start"); });
        Each(s => true, s => Call(s, "Update"));
        routines.Where(r => r.frame < frame && r.due <= Time.time).ToList().ForEach(Step);
    }

    // The program ends: every object goes with its coroutines, and unsaved PlayerPrefs are lost.
    public static void Quit()
    {
        objects.ToList().ForEach(Object.Destroy);
        routines.Clear();
        PlayerPrefs.values = null;
    }

    static void Each(Func<MonoBehaviour, bool> due, Action<MonoBehaviour> run)
    {
        foreach (var script in Object.FindObjectsOfType<MonoBehaviour>()) if (!script.destroyed && due(script)) run(script);
    }

    internal static void Awake(MonoBehaviour script)
    {
        script.awake = true;
        Call(script, "Awake");
    }

    static void Call(MonoBehaviour script, string message)
    {
        // As in the engine, what a script throws is printed, and the frame goes on.
        try { script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(script, null); }
        catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
    }

    internal static void Step(Routine routine)
    {
        routines.Remove(routine);
        if (routine.owner.destroyed || !routine.steps.MoveNext()) return;
        routine.due = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
        routine.frame = frame;
        routines.Add(routine);
    }
}
