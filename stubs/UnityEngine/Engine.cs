// A stand-in for Unity, not Unity: the player loop. Engine is the host's part only: it runs frames,
// loads the scenes the host registered with SceneManager, and resets the player between runs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Live scene objects, in the order they were made.</summary>
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static bool building;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Host's part: one frame of deltaTime unscaled seconds.</summary>
        public static void Frame(float deltaTime)
        {
            SceneManagement.SceneManager.LoadPending();
            Time.Advance(deltaTime);
            for (bool any = true; any;)
            {
                any = false;
                foreach (Behaviour b in Behaviours())
                    if (b.awoken && !b.started && b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        b.started = any = true;
                        b.Send("Start");
                    }
            }
            Triggers();
            foreach (Behaviour b in Behaviours())
                if (b.started && b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy) b.Send("Update");
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) routines.Remove(c);
                else if (c.frame < Time.frameCount && Time.time >= c.resumeAt && !Step(c)) routines.Remove(c);
            }
            foreach ((Object obj, float at) in doomed.ToArray())
                if (at <= Time.time)
                {
                    doomed.Remove((obj, at));
                    DestroyNow(obj);
                }
        }

        /// <summary>Host's part: a new run of the player, with nothing loaded and time at zero.</summary>
        public static void Reset()
        {
            Clear();
            doomed.Clear();
            routines.Clear();
            Time.Reset();
            PlayerPrefs.DeleteAll();
            Cursor.visible = true;
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
        }

        internal static bool Step(Coroutine c)
        {
            if (!c.body.MoveNext()) return false;
            c.resumeAt = Time.time + (c.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
            c.frame = Time.frameCount;
            return true;
        }

        static List<Behaviour> Behaviours() =>
            objects.SelectMany(go => go.components.OfType<Behaviour>()).ToList();

        internal static void Add(GameObject go, bool wake = true)
        {
            go.live = true;
            objects.Add(go);
            foreach (Transform child in go.transform.children) Add(child.gameObject, false);
            if (wake && !building) Wake(go, true);
        }

        /// <summary>Awake and OnEnable for each script of an active object, the first time Awake only
        /// once.</summary>
        internal static void Wake(GameObject go, bool children)
        {
            if (!go.activeInHierarchy) return;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray()) b.Enter();
            if (children)
                foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject, true);
        }

        internal static void Sleep(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>())
                if (b.awoken && b.isEnabled) b.Send("OnDisable");
            foreach (Transform child in go.transform.children)
                if (child.gameObject.activeSelf) Sleep(child.gameObject);
        }

        internal static void WakeFrom(int first)
        {
            foreach (GameObject go in objects.Skip(first).ToArray()) Wake(go, false);
        }

        static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                if (go.live && go.activeInHierarchy) Sleep(go);
                foreach (Behaviour b in go.components.OfType<Behaviour>())
                    if (b.awoken) b.Send("OnDestroy");
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                go.transform.SetParent(null, false);
                objects.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (b.isEnabled && c.gameObject.activeInHierarchy) b.Send("OnDisable");
                    b.Send("OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>OnTriggerEnter on both objects when a collider starts to overlap a trigger.</summary>
        static void Triggers()
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in colliders)
                if (trigger.isTrigger)
                    foreach (Collider other in colliders)
                        if (!other.isTrigger && other.gameObject != trigger.gameObject && trigger.bounds.Intersects(other.bounds))
                        {
                            now.Add((trigger, other));
                            if (touching.Contains((trigger, other))) continue;
                            foreach (Behaviour b in trigger.GetComponents<Behaviour>()) b.Send("OnTriggerEnter", other);
                            foreach (Behaviour b in other.GetComponents<Behaviour>()) b.Send("OnTriggerEnter", trigger);
                        }
            touching = now;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float unscaled)
        {
            unscaledDeltaTime = unscaled;
            deltaTime = unscaled * timeScale;
            time += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            time = deltaTime = unscaledDeltaTime = 0f;
        }
    }
}
