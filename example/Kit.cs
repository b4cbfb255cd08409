using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers the scene builders use to lay out what Unity would load from a scene file: objects, triggers, UI and
/// blank art.
/// </summary>
public static class Kit
{
    public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        if (tag != null)
        {
            go.tag = tag;
        }
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(this GameObject go) where T : Component, new() => go.AddComponent<T>();

    /// <summary>A trigger box around the object, offset by center.</summary>
    public static BoxCollider Trigger(this GameObject go, float width, float depth, float centerX = 0, float centerZ = 0)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(width, 2, depth);
        box.center = new Vector3(centerX, 0, centerZ);
        return box;
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Image Image(string name, Transform parent) => Make(name, parent).AddComponent<Image>();

    public static Button Button(string name, Transform parent) => Make(name, parent).AddComponent<Button>();

    public static AudioSource Source(this GameObject go, AudioClip clip = null)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        return source;
    }

    public static AudioClip Clip(string name) => new AudioClip { name = name };

    public static Sprite[] Sprites(string name) => new[] { new Sprite { name = name + "Off" }, new Sprite { name = name + "On" } };

    /// <summary>Five colours for fog, background and panels.</summary>
    public static Color[] Colours() => new[]
    {
        new Color(0.9f, 0.3f, 0.3f), new Color(0.3f, 0.8f, 0.4f), new Color(0.3f, 0.5f, 0.9f), new Color(0.9f, 0.8f, 0.3f), new Color(0.7f, 0.4f, 0.9f),
    };

    /// <summary>Lanes at x = -3, -1, 1, 3 and spawn points at -1 and 1 under a player manager.</summary>
    public static (Transform extremeLeft, Transform left, Transform right, Transform extremeRight, Transform leftSpawn, Transform rightSpawn) Lanes(Transform parent)
        => (Make("extremeLeft", parent, -3).transform, Make("left", parent, -1).transform, Make("right", parent, 1).transform,
            Make("extremeRight", parent, 3).transform, Make("leftSpawnPoint", parent, -1).transform, Make("rightSpawnPoint", parent, 1).transform);

    /// <summary>A runner prefab: tagged Player, with a trigger box.</summary>
    public static GameObject Runner()
    {
        GameObject runner = EngineHost.MakePrefab(Make("player", tag: "Player"));
        runner.Trigger(1, 1);
        return runner;
    }
}
