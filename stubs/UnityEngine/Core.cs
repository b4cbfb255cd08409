// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and behaviours.
// The frame loop, scene loading and the copying done by Instantiate live in EngineHost.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        internal virtual bool Dead => destroyed;

        /// <summary>As in Unity, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead;
            bool bNull = b is null || b.Dead;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && Dead;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be copied in this stub; passing a component throws
        /// InvalidCastException. Without a position, the copy also gets no rotation instead of the
        /// original's, unlike Unity, which keeps both the original's position and rotation.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
            => (T)(Object)EngineHost.Copy((GameObject)(Object)original, ((GameObject)(Object)original).transform.position, Quaternion.identity);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)(Object)EngineHost.Copy((GameObject)(Object)original, position, rotation);

        /// <summary>
        /// A component passed here throws InvalidCastException in this stub, unlike Unity, which
        /// removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            EngineHost.ScheduleDestroy((GameObject)obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.Root.gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelfFlag = true;
        internal bool isPrefab;
        internal bool keepOnLoad;
        internal float destroyAt = float.MaxValue;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            EngineHost.objects.Add(this);
        }

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>In a loaded scene: not destroyed and not part of a prefab.</summary>
        internal bool InScene => !destroyed && !transform.Root.gameObject.isPrefab;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
            {
                return;
            }
            activeSelfFlag = value;
            if (EngineHost.building || !InScene)
            {
                return;
            }
            if (value)
            {
                EngineHost.Wake(this);
            }
            else
            {
                EngineHost.Disable(this);
            }
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                EngineHost.behaviours.Add(behaviour);
            }
        }

        /// <summary>
        /// The new behaviour gets no Awake or OnEnable here, unlike Unity, which calls them at once
        /// on an active object. It gets Start and Update only once something wakes it.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineHost.objects.FindAll(o => o.tag == tag && o.InScene && o.activeInHierarchy).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool enabledFlag = true;

        internal override bool Dead => destroyed || owner is null || owner.destroyed;

        public override string name { get => owner.name; set => owner.name = value; }

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag => owner.tag;

        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent { get => parentTransform; set => SetParent(value); }

        internal Transform Root => parentTransform is null ? this : parentTransform.Root;

        /// <summary>World position: the parent's world position plus the local one (no rotation or scale).</summary>
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        /// <summary>
        /// This moves along world axes and ignores rotation, unlike Unity, whose Translate moves
        /// along the object's own axes by default.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            position += new Vector3(x, y, z);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int yieldedInFrame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
