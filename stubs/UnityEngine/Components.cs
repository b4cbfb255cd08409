// Stand-in for the Unity engine (UnityEngine): the built-in components and assets that src/ uses.
// No physics, rendering or sound: colliders are boxes tested for overlap, audio sources only keep their state.

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
    }

    /// <summary>Covers position + center ± size / 2.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Material : Object
    {
        /// <summary>Scrolling a texture only changes what is drawn, and nothing is drawn here.</summary>
        public void SetTextureOffset(string propertyName, Vector2 offset) { }
    }

    /// <summary>Gets OnBecameInvisible once it falls behind the main camera.</summary>
    public class Renderer : Component
    {
        private Material ownMaterial;
        internal bool invisible;

        public bool enabled { get => enabledFlag; set => enabledFlag = value; }

        public Material material => ownMaterial ??= new Material { name = "material" };
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;

        /// <summary>The camera on the active object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor;
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        private bool playing;

        public bool isPlaying => playing && clip != null;

        public void Play() { playing = clip != null; }

        public void Stop() { playing = false; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }
}
