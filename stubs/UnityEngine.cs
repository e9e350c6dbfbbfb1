// Stand-in for the Unity engine (its core, UI and scene manager): only the members that the game's
// scripts call, and Engine, the frame loop that the start drives. There is no physics and no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // As in the engine, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>An active copy of a GameObject and its components, awake at once.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = (GameObject)(Object)original;
            var copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in source.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            foreach (var script in copy.components.OfType<MonoBehaviour>())
            {
                Engine.Awake(script);
            }
            return (T)(Object)copy;
        }

        public static void Destroy(Object obj)
        {
            var component = obj as Component;
            if (component is null)
            {
                var go = (GameObject)obj;
                Engine.objects.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
            else
            {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }

        /// <summary>The GameObjects or components of that type on active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeSelf).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeSelf && g.name == name);

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value) => activeSelf = value;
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

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, steps = routine });
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }

        public Quaternion rotation { get; set; }

        public Transform parent { get; private set; }

        public void SetParent(Transform p) => parent = p;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    /// <summary>Kept as its euler angles, each in 0..360.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion identity => new Quaternion();

        public static Quaternion Euler(Vector3 euler) =>
            new Quaternion { eulerAngles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)) };

        static float Wrap(float angle) => (angle % 360 + 360) % 360;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }

        public Vector2 velocity { get; set; }
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D { }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; }

        public bool interactable { get; set; }

        public bool blocksRaycasts { get; set; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; }

        public float pitch { get; set; }

        public void Play() => Console.WriteLine("(sound " + clip.name + " plays at volume " + volume + ")");
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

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

        // The console overlay of a development build on the phone: there is none here to clear.
        public static void ClearDeveloperConsole() { }
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("(the phone vibrates)");
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder by Save, and read back at the next start.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        internal static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>
    /// The engine's loop. A frame advances the time, runs Awake on active objects not yet awake, then
    /// Start on those not yet started, then Update, then the coroutines that are due.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float due;
            public int frame;
        }

        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => !s.awake && !s.destroyed))
            {
                Awake(script);
            }
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => !s.started && !s.destroyed))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!script.destroyed) Call(script, "Update");
            }
            foreach (var routine in routines.Where(r => r.frame < frame && r.due <= Time.time).ToArray())
            {
                Step(routine);
            }
        }

        /// <summary>The program ends: every object goes with its coroutines, and unsaved PlayerPrefs are lost.</summary>
        public static void Quit()
        {
            objects.ToList().ForEach(Object.Destroy);
            routines.Clear();
            PlayerPrefs.values = null;
        }

        internal static void Awake(MonoBehaviour script)
        {
            script.awake = true;
            Call(script, "Awake");
        }

        static void Call(MonoBehaviour script, string message)
        {
            try
            {
                script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                    ?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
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
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            /// <summary>The click: the start fires it on a tap that reaches the button.</summary>
            public void Invoke() => listeners.ToList().ForEach(call => call());
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The build settings: each scene's name and what builds it, handed over by the start.</summary>
        public static (string name, Action build)[] scenes;

        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>Drops every object not kept by DontDestroyOnLoad, then builds the scene at once.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.objects.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
            active = new Scene { name = scenes[sceneBuildIndex].name, buildIndex = sceneBuildIndex };
            scenes[sceneBuildIndex].build();
        }
    }
}
