/*
 * Drives the loaded scenes from text commands. RegisterScenes binds the three scene names to their
 * builders. Execute splits one line on spaces and maps the first word to EngineHost calls that
 * load a scene, advance time, or feed key and mouse input. Input commands set the input, step
 * frames, then clear it, so the game sees both press and release. The other commands inspect the
 * scene by reflection: Click calls a public method on the first active behaviour of a class, and
 * show and prefs print state through Format.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the player: registers the scenes in build order and carries out the typed commands.
/// </summary>
public static class Host
{
    private static readonly Vector3 screenCentre = new Vector3(540, 960, 0);

    public static void RegisterScenes()
    {
        EngineHost.RegisterScene("Menu", MenuScene.Build);
        EngineHost.RegisterScene("FunRun", FunRunScene.Build);
        EngineHost.RegisterScene("Tutorial", TutorialScene.Build);
    }

    /// <summary>Runs one command line; blank lines and lines starting with # are skipped.</summary>
    public static void Execute(string line)
    {
        // RemoveEmptyEntries makes runs of spaces count as one, so words[0] is the command and
        // words[1] its argument.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "load":
                EngineHost.LoadScene(arg);
                break;
            case "run":
                EngineHost.Run(Seconds(arg));
                break;
            case "key":
                // The key is held for exactly one Step and then released. The name must be a
                // KeyCode member, such as Space, or Enum.Parse throws.
                KeyCode key = Enum.Parse<KeyCode>(arg);
                EngineHost.SetKey(key, true);
                EngineHost.Step();
                EngineHost.SetKey(key, false);
                break;
            case "swipe":
                Swipe(arg);
                break;
            case "hold":
                EngineHost.SetMouse(screenCentre, true);
                EngineHost.Run(Seconds(arg));
                EngineHost.SetMouse(screenCentre, false);
                EngineHost.Step();
                break;
            case "click":
                // click takes the class and method names as the second and third words; an
                // optional fourth word is the single argument.
                Click(arg, words[2], words.Length > 3 ? words[3] : null);
                break;
            case "show":
                if (arg == null)
                {
                    Show();
                }
                else
                {
                    ShowComponent(arg);
                }
                break;
            case "prefs":
                foreach (var pref in EngineHost.Prefs)
                {
                    Console.WriteLine(pref.Key + " = " + Format(pref.Value));
                }
                break;
            default:
                Console.WriteLine("Unknown command: " + line.Trim());
                break;
        }
    }

    /// <summary>
    /// Invariant culture makes 0.5 parse the same under any locale.
    /// </summary>
    private static float Seconds(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>Presses the mouse, drags it 100 pixels over the next frame, then releases it.</summary>
    private static void Swipe(string direction)
    {
        // For example, left drags from (540, 960) to (440, 960).
        Vector3 way = direction switch
        {
            "left" => new Vector3(-100, 0, 0),
            "right" => new Vector3(100, 0, 0),
            "up" => new Vector3(0, 100, 0),
            "down" => new Vector3(0, -100, 0),
            _ => throw new ArgumentException("swipe left, right, up or down"),
        };
        EngineHost.SetMouse(screenCentre, true);
        // One Step per stage: the press, the moved position and the release each land on their own
        // frame.
        EngineHost.Step();
        EngineHost.SetMouse(screenCentre + way, true);
        EngineHost.Step();
        EngineHost.SetMouse(screenCentre + way, false);
        EngineHost.Step();
    }

    /// <summary>
    /// Matches the type's short name, without namespace, and returns the first active behaviour
    /// that fits, or null.
    /// </summary>
    private static MonoBehaviour Find(string className)
        => EngineHost.ActiveBehaviours.FirstOrDefault(b => b.GetType().Name == className);

    /// <summary>What a button wired in the inspector does: calls the public method, the argument converted.</summary>
    private static void Click(string className, string methodName, string arg)
    {
        MonoBehaviour target = Find(className);
        // Only public instance methods are considered: with no argument, those with no parameters;
        // with one, those with exactly one. Among several overloads, the first that reflection
        // lists wins.
        MethodInfo method = target?.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1));
        if (method == null)
        {
            Console.WriteLine("Nothing to click: " + className + "." + methodName);
            return;
        }
        // The argument text is converted to the parameter's type with invariant culture, for
        // example "3" to an int.
        object[] args = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            // Only exceptions thrown inside the invoked method are caught and printed via
            // InnerException; a failed conversion above is not caught.
            Console.Error.WriteLine(className + "." + methodName + ": " + e.InnerException);
        }
    }

    /// <summary>Active panels, then texts, image fills and buttons, then the runners' positions.</summary>
    private static void Show()
    {
        foreach (GameObject o in EngineHost.SceneObjects.Where(o => o.activeInHierarchy && o.name.EndsWith("Panel")))
        {
            Console.WriteLine(o.name + ": shown");
        }
        foreach (MonoBehaviour b in EngineHost.ActiveBehaviours)
        {
            // Image shows its fill amount with two decimals, so 0.5 prints as 0.50. Behaviours of
            // other types give null and are skipped.
            string value = b switch
            {
                Text text => text.text,
                TextMeshPro text => text.text,
                Image image => image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture),
                Button button => button.interactable ? "interactable" : "locked",
                _ => null,
            };
            if (value != null)
            {
                Console.WriteLine(b.gameObject.name + ": " + value);
            }
        }
        foreach (GameObject runner in GameObject.FindGameObjectsWithTag("Player"))
        {
            Console.WriteLine(runner.name + ": " + runner.transform.position);
        }
    }

    private static void ShowComponent(string className)
    {
        MonoBehaviour target = Find(className);
        if (target == null)
        {
            Console.WriteLine("No active " + className);
            return;
        }
        Console.WriteLine(target.gameObject.name + ": position " + target.transform.position + ", active " + target.gameObject.activeInHierarchy);
        foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Console.WriteLine(field.Name + " = " + Format(field.GetValue(target)));
        }
    }

    /// <summary>
    /// The cases are checked in order. Unity objects print their name, arrays recurse element by
    /// element ([1, 2]), and numbers use invariant culture. UnityEngine.Object's own == decides the
    /// null case for Unity objects.
    /// </summary>
    private static string Format(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o == null ? "null" : o.name,
        Array array => "[" + string.Join(", ", array.Cast<object>().Select(Format)) + "]",
        IFormattable number => number.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };
}
