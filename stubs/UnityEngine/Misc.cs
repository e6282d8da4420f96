// A stand-in for Unity, not Unity: the rest of the engine surface the scripts call. SceneManager.AddScene
// is the host's part: it registers what a scene file would hold.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public sealed class MinAttribute : Attribute { public MinAttribute(float min) { } }
    public sealed class DisallowMultipleComponent : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Application.Report(message?.ToString(), LogType.Log);
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        internal static void Report(string message, LogType type) => logMessageReceived?.Invoke(message, "", type);
        public static void Quit() => quitting?.Invoke();
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public static float GetFloat(string key, float defaultValue) => floats.TryGetValue(key, out float value) ? value : defaultValue;
        public static void SetFloat(string key, float value) => floats[key] = value;
        public static void DeleteAll() => floats.Clear();
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => Array.Find(Object.FindObjectsOfType<Camera>(), c => c.enabled && c.CompareTag("MainCamera"));
    }

    public class Material : Object
    {
        public Color color = Color.white;
        /// <summary>The host makes materials, as the project's assets would hold them.</summary>
        public Material() { }
        public Material(Material source) { color = source.color; }
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
        Material instance;
        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material => instance ??= new Material(sharedMaterial);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public static int StringToHash(string name) => name.GetHashCode();

        /// <summary>Moves toward value, reaching most of the way within dampTime.</summary>
        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            float current = floats.TryGetValue(id, out float f) ? f : 0f;
            floats[id] = dampTime <= 0f ? value : current + (value - current) * Math.Min(1f, deltaTime / dampTime);
        }

        public float GetFloat(string name) => floats.TryGetValue(StringToHash(name), out float f) ? f : 0f;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight over the ground toward its destination; there is no baked mesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasPath = true;
        }

        Vector3 Remaining
        {
            get
            {
                Vector3 left = destination - transform.position;
                left.y = 0f;
                return left;
            }
        }

        public float remainingDistance => hasPath ? Remaining.magnitude : 0f;

        void Update()
        {
            if (!hasPath) return;
            transform.position += Remaining.normalized * Math.Min(speed * Time.deltaTime, remainingDistance);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(string, LoadSceneMode)> pending = new List<(string, LoadSceneMode)>();

        public static void AddScene(string path, Action build) => scenes[path] = build;

        /// <summary>Loads at the start of the next frame; a single load first destroys what the
        /// loaded scenes held.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!scenes.ContainsKey(sceneName)) throw new ArgumentException($"Scene '{sceneName}' is not in the build");
            pending.Add((sceneName, mode));
        }

        internal static void LoadPending()
        {
            while (pending.Count > 0)
            {
                (string path, LoadSceneMode mode) = pending[0];
                pending.RemoveAt(0);
                if (mode == LoadSceneMode.Single) Engine.Clear();
                int first = Engine.objects.Count;
                Engine.building = true;
                try { scenes[path](); }
                finally { Engine.building = false; }
                Engine.WakeFrom(first);
            }
        }
    }
}
