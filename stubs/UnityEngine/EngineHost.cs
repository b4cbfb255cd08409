// Stand-in for the Unity engine's player: not Unity's API, but what a host calls to drive the stand-in engine.
// It registers and loads scenes, runs frames (messages, coroutines, triggers, visibility, destroys, scene loads),
// copies objects for Instantiate and takes the input the host sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AppodealAds.Unity.Api;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static bool building;
        internal static Scene activeScene;

        private static readonly List<string> buildOrder = new List<string>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static string pendingScene;
        private static int frame;

        /// <summary>Adds a scene to the build; its index is the order of registration.</summary>
        public static void RegisterScene(string name, Action build)
        {
            buildOrder.Add(name);
            builders[name] = build;
        }

        /// <summary>Loads a scene at once, as the player does at start.</summary>
        public static void LoadScene(string name)
        {
            if (!builders.ContainsKey(name))
            {
                // A name asked for through SceneManager.LoadScene but never registered throws out
                // of Step here, while Unity logs an error and loads nothing.
                throw new ArgumentException("No scene named " + name + " is registered.");
            }
            foreach (GameObject o in objects.ToArray())
            {
                if (!o.transform.Root.gameObject.keepOnLoad)
                {
                    // Objects of the old scene vanish without OnDisable or OnDestroy, unlike
                    // Unity, which sends both when a scene unloads.
                    Kill(o);
                }
            }
            activeScene = new Scene { name = name, buildIndex = buildOrder.IndexOf(name) };
            building = true;
            try
            {
                builders[name]();
            }
            finally
            {
                building = false;
            }
            Wake(behaviours.ToArray());
        }

        internal static void RequestLoad(string name) { pendingScene = name; }

        internal static void RequestLoad(int buildIndex) { pendingScene = buildOrder[buildIndex]; }

        /// <summary>Takes an object (and what hangs under it) out of the scene: no messages, not found, no triggers.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            return go;
        }

        /// <summary>The objects of the loaded scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> SceneObjects => objects.Where(o => o.InScene);

        /// <summary>The behaviours of active objects in the loaded scene, in the order they were made.</summary>
        public static IEnumerable<MonoBehaviour> ActiveBehaviours => behaviours.Where(b => Live(b) && b.gameObject.activeInHierarchy);

        /// <summary>The behaviours of type T on active objects in the loaded scene.</summary>
        public static T[] Find<T>() => ActiveBehaviours.OfType<T>().ToArray();

        public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.values;

        public static void SetKey(KeyCode key, bool held)
        {
            if (held && !Input.held.Contains(key))
            {
                Input.pressedThisFrame.Add(key);
            }
            if (held)
            {
                Input.held.Add(key);
            }
            else
            {
                Input.held.Remove(key);
            }
        }

        public static void SetMouse(Vector3 position, bool pressed)
        {
            Input.mousePosition = position;
            Input.mousePressedThisFrame |= pressed && !Input.mouseHeld;
            Input.mouseReleasedThisFrame |= !pressed && Input.mouseHeld;
            Input.mouseHeld = pressed;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// <summary>One frame: Start, Update, coroutines, triggers, visibility, destroys, a pending scene load.</summary>
        public static void Step()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            bool startedAny = true;
            while (startedAny)
            {
                startedAny = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (!b.started && Running(b))
                    {
                        b.started = startedAny = true;
                        Send(b, "Start");
                    }
                }
            }
            // No FixedUpdate or LateUpdate is ever sent, unlike Unity. Trigger messages also come
            // after Update here, while Unity sends them in the physics step before it.
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && Running(b))
                {
                    Send(b, "Update");
                }
            }
            RunCoroutines();
            Triggers();
            Visibility();
            foreach (GameObject o in objects.ToArray())
            {
                if (!o.destroyed && o.destroyAt <= Time.time + 1e-4f)
                {
                    DestroyNow(o);
                }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
            Input.pressedThisFrame.Clear();
            Input.mousePressedThisFrame = Input.mouseReleasedThisFrame = false;
        }

        /// <summary>Forgets every object, saved preference, score, input and service state: a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            touching.Clear();
            pendingScene = null;
            PlayerPrefs.values.Clear();
            Social.boards.Clear();
            Social.signedIn = false;
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            Input.held.Clear();
            Input.mouseHeld = false;
            Appodeal.loaded = 0;
            StubStoreController.paysInTests = false;
        }

        private static bool Live(MonoBehaviour b) => !b.Dead && b.gameObject.InScene;

        private static bool Running(MonoBehaviour b) => Live(b) && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        private static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
            {
                foreach (GameObject o in Tree(child.gameObject))
                {
                    yield return o;
                }
            }
        }

        private static MonoBehaviour[] BehavioursIn(GameObject root) => Tree(root).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        /// <summary>Awake for each newly active behaviour, then OnEnable for those enabled.</summary>
        internal static void Wake(GameObject root) => Wake(BehavioursIn(root));

        private static void Wake(MonoBehaviour[] list)
        {
            foreach (MonoBehaviour b in list)
            {
                if (!b.awoken && Live(b) && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            }
            foreach (MonoBehaviour b in list)
            {
                if (b.awoken && !b.onEnableCalled && b.enabled && Live(b) && b.gameObject.activeInHierarchy)
                {
                    b.onEnableCalled = true;
                    Send(b, "OnEnable");
                }
            }
        }

        internal static void Disable(GameObject root)
        {
            foreach (MonoBehaviour b in BehavioursIn(root))
            {
                if (b.onEnableCalled && !b.gameObject.activeInHierarchy)
                {
                    b.onEnableCalled = false;
                    Send(b, "OnDisable");
                }
            }
        }

        internal static void ScheduleDestroy(GameObject go, float delay)
        {
            if (go != null)
            {
                go.destroyAt = Math.Min(go.destroyAt, Time.time + delay);
            }
        }

        /// <summary>
        /// OnDestroy is never sent here, unlike Unity, which calls it on each destroyed behaviour.
        /// </summary>
        private static void DestroyNow(GameObject root)
        {
            foreach (MonoBehaviour b in BehavioursIn(root))
            {
                if (b.onEnableCalled)
                {
                    b.onEnableCalled = false;
                    Send(b, "OnDisable");
                }
            }
            foreach (GameObject o in Tree(root).ToArray())
            {
                Kill(o);
            }
            root.transform.parent?.children.Remove(root.transform);
        }

        private static void Kill(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            behaviours.RemoveAll(b => b.owner == o);
        }

        /// <summary>
        /// Instantiate: copies the hierarchy with its names, tags, active flags, local positions and components' public
        /// fields. References into the copied hierarchy point to the copy; others stay. The copy wakes at once.
        /// </summary>
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject copy = CopyTree(original, null, map, pairs);
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            foreach ((Component from, Component to) in pairs)
            {
                // Only public fields are copied, with arrays remapped and other values shared. A
                // List field ends up as the same list in both objects, and private
                // [SerializeField] fields stay at their defaults, unlike Unity, which serializes
                // and copies both.
                foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!field.IsInitOnly)
                    {
                        field.SetValue(to, MapReference(field.GetValue(from), map));
                    }
                }
            }
            if (!building && copy.InScene)
            {
                Wake(copy);
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelfFlag = original.activeSelfFlag };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                var made = (Component)Activator.CreateInstance(component.GetType());
                made.enabledFlag = component.enabledFlag;
                copy.Attach(made);
                map[component] = made;
                pairs.Add((component, made));
            }
            foreach (Transform child in original.transform.children.ToArray())
            {
                CopyTree(child.gameObject, copy.transform, map, pairs);
            }
            return copy;
        }

        private static object MapReference(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(MapReference(copy.GetValue(i), map), i);
                }
                return copy;
            }
            return value;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            if (Advance(coroutine))
            {
                coroutines.Add(coroutine);
            }
            return coroutine;
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
        private static bool Advance(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                return false;
            }
            coroutine.yieldedInFrame = frame;
            // Any yielded value other than WaitForSeconds resumes the next frame, a Coroutine
            // included, which Unity instead waits on until it ends.
            coroutine.resumeAt = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                // A coroutine stops only when its owner is destroyed, so deactivating the object
                // leaves it running, unlike Unity, which stops the coroutines of an object that
                // goes inactive.
                if (coroutine.owner == null)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.yieldedInFrame < frame && Time.time + 1e-4f >= coroutine.resumeAt)
                {
                    bool goesOn = false;
                    Guard(coroutine.owner, "coroutine", () => goesOn = Advance(coroutine));
                    if (!goesOn)
                    {
                        coroutines.Remove(coroutine);
                    }
                }
            }
        }

        private static List<BoxCollider> LiveColliders()
        {
            var found = new List<BoxCollider>();
            foreach (GameObject o in objects)
            {
                if (o.InScene && o.activeInHierarchy)
                {
                    found.AddRange(o.components.OfType<BoxCollider>().Where(c => c.enabled));
                }
            }
            return found;
        }

        private static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = (a.transform.position + a.center) - (b.transform.position + b.center);
            Vector3 reach = (a.size + b.size) * 0.5f;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }

        /// <summary>OnTriggerEnter to both sides of each pair that started to overlap, one pair at a time.</summary>
        private static void Triggers()
        {
            // Only OnTriggerEnter is sent and no Rigidbody is needed, unlike Unity, which also
            // sends OnTriggerStay and OnTriggerExit and needs a Rigidbody on one side.
            List<BoxCollider> live = LiveColliders();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    BoxCollider a = live[i], b = live[j];
                    if (a.owner != b.owner && (a.isTrigger || b.isTrigger) && Overlap(a, b))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            entered.Add((a, b));
                        }
                    }
                }
            }
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                if (Touchable(a) && Touchable(b))
                {
                    SendAll(a.gameObject, "OnTriggerEnter", b);
                    SendAll(b.gameObject, "OnTriggerEnter", a);
                }
            }
        }

        private static bool Touchable(Collider c) => c.enabled && c != null && c.gameObject.destroyAt > Time.time;

        /// <summary>OnBecameInvisible for each renderer that falls behind the main camera.</summary>
        private static void Visibility()
        {
            Camera camera = Camera.main;
            if (camera == null)
            {
                return;
            }
            float cameraZ = camera.transform.position.z;
            foreach (GameObject o in objects.ToArray())
            {
                Renderer renderer = o.InScene && o.activeInHierarchy ? o.GetComponent<Renderer>() : null;
                if (renderer == null || !renderer.enabled)
                {
                    continue;
                }
                // A renderer counts as invisible only when it is behind the camera in z, not when
                // it is merely outside the view. OnBecameVisible is never sent, unlike Unity.
                bool behind = o.transform.position.z < cameraZ;
                if (behind && !renderer.invisible)
                {
                    SendAll(o, "OnBecameInvisible");
                }
                renderer.invisible = behind;
            }
        }

        private static void SendAll(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray())
            {
                Send(b, message, args);
            }
        }

        /// <summary>Calls a message method by name, private ones too; an exception is logged, as Unity does.</summary>
        private static void Send(MonoBehaviour target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    args.Select(a => typeof(Collider)).ToArray(), null);
                messages[(type, message)] = method;
            }
            if (method != null)
            {
                Guard(target, message, () => method.Invoke(target, args));
            }
        }

        private static void Guard(MonoBehaviour target, string what, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                Console.Error.WriteLine(target.GetType().Name + "." + what + ": " + cause);
            }
        }
    }
}
