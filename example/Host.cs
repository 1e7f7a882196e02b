// Plays Unity's part: starts the app, runs frames of 1/30 s and turns command lines into input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text commands in place of a real frame loop. Start resets the engine,
/// points PlayerPrefs at a file and builds the scene; Run parses one line and dispatches it; End
/// pauses the app and saves prefs. The calls must come in that order. Time moves only through
/// Engine.Step: in batches of FrameTime from wait, or one step after each click and send. Finger
/// and hover events step no frame. Finger commands share the last position and a moved flag across
/// calls, while show and pref only read state and report it as one line of text.
/// </summary>
public static class Host
{
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// Returned for help, appended to unknown-command replies, and shown by Program's typed prompt.
    /// </summary>
    public const string Help =
        "wait S | click NAME | send NAME MESSAGE | finger down X Y | finger move X Y | finger stationary | " +
        "finger up | hover enter | hover exit | show NAME | pref KEY";

    /// <summary>
    /// Last finger position. The stationary and up commands carry no coordinates and reuse it; it
    /// is stored only after a finger command is accepted.
    /// </summary>
    static Vector2 s_FingerPos;
    /// <summary>
    /// True once a move has been sent since the last down or up; it picks Started for the first
    /// move and Updated for later ones.
    /// </summary>
    static bool s_FingerMoved;

    public static void Start(string prefsFile)
    {
        // The engine is reset first so the scene below is built into a fresh world, and prefs are
        // loaded before the scene is built.
        Engine.Reset();
        PlayerPrefs.FilePath = prefsFile;
        if (prefsFile != null)
        {
            PlayerPrefs.Load();
        }
        // Finger state is static, so it must be cleared for each new session.
        s_FingerPos = Vector2.zero;
        s_FingerMoved = false;
        Scene.Build();
    }

    public static void Frames(float seconds)
    {
        // Rounds to whole steps: 1 s gives 30 steps, and 0.05 s gives about 1.5, which rounds to
        // 2. Half a frame (1/60 s) or less, or a negative value, gives no steps.
        int count = Mathf.RoundToInt(seconds / FrameTime);
        for (int i = 0; i < count; i++)
        {
            Engine.Step(FrameTime);
        }
    }

    public static void End()
    {
        // Pause handlers run before the save, so any prefs they write are included in it.
        foreach (GameObject go in Handlers("OnApplicationPause"))
        {
            go.SendMessage("OnApplicationPause", true);
        }
        PlayerPrefs.Save();
    }

    public static string Run(string line)
    {
        line = line.Trim();
        // Blank lines and lines starting with # are ignored; null tells the caller to print
        // nothing.
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return null;
        }
        // A null separator splits on any whitespace and drops empty entries; words[0] always
        // exists because the trimmed line is not empty.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // rest keeps the inner spacing of the argument, so "click Main Camera" passes "Main
        // Camera" whole to the handlers that take a name.
        string rest = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                // Exactly one numeric argument is accepted, so "wait 1 2" is rejected; the reply
                // reports Time.time after the steps, to two decimals.
                if (words.Length != 2 || !TryNumber(words[1], out float seconds))
                {
                    return "usage: wait SECONDS";
                }
                Frames(seconds);
                return "time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture);
            case "click":
                return Click(rest);
            case "send":
                return Send(words);
            case "finger":
                return Finger(words);
            case "hover":
                return Hover(words);
            case "show":
                return Show(rest);
            case "pref":
                return Pref(rest);
            case "help":
                return Help;
            default:
                return "unknown command: " + words[0] + " (" + Help + ")";
        }
    }

    static string Click(string name)
    {
        // GameObject.Find sees active objects only, so a button under an inactive parent reports
        // no active object.
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            return name + ": no active object";
        }
        // A Button takes precedence over a Collider on the same object.
        Button button = go.GetComponent<Button>();
        if (button != null)
        {
            if (!button.interactable || !button.enabled)
            {
                return name + ": button not interactable";
            }
            // Calls the onClick listeners directly, in the order they were added; no pointer
            // events are simulated.
            button.onClick.Invoke();
        }
        else
        {
            Collider collider = go.GetComponent<Collider>();
            if (collider == null || !collider.enabled)
            {
                return name + ": not clickable";
            }
            // Without a Button, the object counts as clickable only through an enabled Collider,
            // and it gets OnClick by message.
            go.SendMessage("OnClick");
        }
        // One step runs after the click so that its effects show up in the next command.
        Engine.Step(FrameTime);
        return "clicked " + name;
    }

    static string Send(string[] words)
    {
        if (words.Length < 3)
        {
            return "usage: send NAME MESSAGE";
        }
        // The last word is the message and the words between are joined into the name: "send Main
        // Camera Foo" sends Foo to "Main Camera". Runs of spaces inside the name collapse to one.
        string message = words[words.Length - 1];
        string name = string.Join(" ", words, 1, words.Length - 2);
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            return name + ": no active object";
        }
        go.SendMessage(message);
        Engine.Step(FrameTime);
        return "sent " + message + " to " + name;
    }

    static string Finger(string[] words)
    {
        string usage = "usage: finger down X Y | finger move X Y | finger stationary | finger up";
        if (words.Length < 2)
        {
            return usage;
        }
        Vector2 pos = s_FingerPos;
        if (words[1] == "down" || words[1] == "move")
        {
            // down and move need exactly two numbers, parsed with the invariant culture.
            if (words.Length != 4 || !TryNumber(words[2], out float x) || !TryNumber(words[3], out float y))
            {
                return usage;
            }
            pos = new Vector2(x, y);
        }
        string method;
        object e;
        switch (words[1])
        {
            case "down":
                method = "OnFingerDown";
                e = new FingerDownEvent(pos);
                s_FingerMoved = false;
                break;
            case "move":
                method = "OnFingerMove";
                // Sequence down, move, move yields Started then Updated; the flag is reset by down
                // and up.
                e = new FingerMotionEvent(pos, s_FingerMoved ? FingerMotionPhase.Updated : FingerMotionPhase.Started);
                s_FingerMoved = true;
                break;
            case "stationary":
                method = "OnFingerStationary";
                // stationary always reports Started and leaves the moved flag unchanged.
                e = new FingerMotionEvent(pos, FingerMotionPhase.Started);
                break;
            case "up":
                method = "OnFingerUp";
                e = new FingerUpEvent(pos);
                s_FingerMoved = false;
                break;
            default:
                return usage;
        }
        // An unknown subcommand has already returned above, so it changes no state.
        s_FingerPos = pos;
        return Deliver(method, e);
    }

    static string Hover(string[] words)
    {
        if (words.Length != 2 || (words[1] != "enter" && words[1] != "exit"))
        {
            return "usage: hover enter | hover exit";
        }
        FingerHoverPhase phase = words[1] == "enter" ? FingerHoverPhase.Enter : FingerHoverPhase.Exit;
        return Deliver("OnFingerHover", new FingerHoverEvent(phase));
    }

    static string Deliver(string method, object e)
    {
        // Gesture events are sent only while a CSFingerMove exists and its gesture object is
        // active in the hierarchy.
        CSFingerMove finger = UnityEngine.Object.FindObjectOfType<CSFingerMove>();
        if (finger == null || finger.m_FingerGesture == null || !finger.m_FingerGesture.activeInHierarchy)
        {
            return method + ": no gesture input now";
        }
        // Every object with a handler method receives the event, and no frame is stepped
        // afterwards.
        List<GameObject> targets = Handlers(method);
        foreach (GameObject go in targets)
        {
            go.SendMessage(method, e);
        }
        return method + " to " + targets.Count + " object(s)";
    }

    static List<GameObject> Handlers(string method)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            // An object is listed once even if several of its behaviours define the method, so
            // SendMessage reaches it only once.
            if (!found.Contains(b.gameObject) && HasMethod(b.GetType(), method))
            {
                found.Add(b.gameObject);
            }
        }
        return found;
    }

    static bool HasMethod(Type type, string method)
    {
        // Walks the base types with DeclaredOnly, because GetMethod with NonPublic does not return
        // private methods declared on a base class. The name alone decides, whatever the
        // parameters.
        for (Type t = type; t != null; t = t.BaseType)
        {
            if (t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) != null)
            {
                return true;
            }
        }
        return false;
    }

    static string Show(string name)
    {
        // A path like "CH00H001/Equip" selects a named child, which is needed where many items
        // share child names.
        string[] path = name.Split('/');
        // The first segment is looked up among active objects, then through FindAny, which also
        // searches Scene.Roots; later segments go through transform.Find on each step's children.
        GameObject go = GameObject.Find(path[0]) ?? FindAny(path[0]);
        for (int i = 1; i < path.Length && go != null; i++)
        {
            Transform child = go.transform.Find(path[i]);
            go = child == null ? null : child.gameObject;
        }
        if (go == null)
        {
            return name + ": not found";
        }
        StringBuilder s = new StringBuilder(name + ": " + (go.activeInHierarchy ? "active" : "inactive"));
        Text text = go.GetComponent<Text>();
        UILabel label = go.GetComponent<UILabel>();
        if (text != null)
        {
            // Newlines are escaped so the reply stays on one line.
            s.Append(", text \"" + text.text.Replace("\n", "\\n") + "\"");
        }
        else if (label != null)
        {
            s.Append(", text \"" + label.text.Replace("\n", "\\n") + "\"");
        }
        // UI objects report their anchored position and others their world position, for example
        // "anchoredPosition (1500, 5)".
        if (go.transform is RectTransform rect)
        {
            s.Append(", anchoredPosition " + Format(rect.anchoredPosition.x, rect.anchoredPosition.y));
        }
        else
        {
            Vector3 p = go.transform.position;
            s.Append(", position " + Format(p.x, p.y, p.z));
        }
        Vector3 euler = go.transform.eulerAngles;
        if (euler != Vector3.zero)
        {
            s.Append(", rotation " + Format(euler.x, euler.y, euler.z));
        }
        UITexture texture = go.GetComponent<UITexture>();
        if (texture != null && texture.mainTexture != null)
        {
            s.Append(", texture " + texture.mainTexture.name);
        }
        Image image = go.GetComponent<Image>();
        if (image != null && image.sprite != null)
        {
            s.Append(", sprite " + image.sprite.name);
        }
        Button button = go.GetComponent<Button>();
        if (button != null && !button.interactable)
        {
            s.Append(", not interactable");
        }
        Collider collider = go.GetComponent<Collider>();
        if (collider != null)
        {
            s.Append(", collider " + (collider.enabled ? "on" : "off"));
        }
        UIProgressBar bar = go.GetComponent<UIProgressBar>();
        if (bar != null)
        {
            s.Append(", value " + bar.value.ToString("0.00", CultureInfo.InvariantCulture));
        }
        SkinnedMeshRenderer skin = go.GetComponent<SkinnedMeshRenderer>();
        if (skin != null && skin.sharedMesh != null)
        {
            s.Append(", mesh " + skin.sharedMesh.name);
        }
        foreach (AudioSource source in go.GetComponents<AudioSource>())
        {
            if (source.isPlaying)
            {
                s.Append(", playing " + source.clip.name + " at " + source.volume.ToString("0.##", CultureInfo.InvariantCulture));
            }
        }
        Animator animator = go.GetComponent<Animator>();
        if (animator != null && animator.Parameters.Count > 0)
        {
            List<string> parameters = new List<string>();
            foreach (KeyValuePair<string, object> pair in animator.Parameters)
            {
                parameters.Add(pair.Key + "=" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            // An ordinal sort gives a stable parameter order whatever order Parameters yields.
            parameters.Sort(string.CompareOrdinal);
            s.Append(", animator " + string.Join(" ", parameters));
        }
        return s.ToString();
    }

    static GameObject FindAny(string name)
    {
        // Scene.Roots are searched first, then parentless transforms; a root listed twice only
        // repeats a search, and the first depth-first match wins.
        List<GameObject> roots = new List<GameObject>(Scene.Roots);
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.parent == null)
            {
                roots.Add(t.gameObject);
            }
        }
        foreach (GameObject root in roots)
        {
            GameObject found = FindBelow(root.transform, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    static GameObject FindBelow(Transform t, string name)
    {
        if (t == null)
        {
            return null;
        }
        // Pre-order search: the object is checked before its children, and children are checked in
        // index order.
        if (t.gameObject.name == name)
        {
            return t.gameObject;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject found = FindBelow(t.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    static string Pref(string key)
    {
        // Tries string, then int, then float; a null string and int.MinValue act as the markers
        // for "not this type".
        if (!PlayerPrefs.HasKey(key))
        {
            return key + ": not set";
        }
        string text = PlayerPrefs.GetString(key, null);
        if (text != null)
        {
            return key + " = \"" + text + "\"";
        }
        int number = PlayerPrefs.GetInt(key, int.MinValue);
        if (number != int.MinValue)
        {
            return key + " = " + number;
        }
        return key + " = " + PlayerPrefs.GetFloat(key).ToString(CultureInfo.InvariantCulture);
    }

    static bool TryNumber(string text, out float value)
    {
        // The invariant culture makes "0.5" parse the same on any locale.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static string Format(params float[] values)
    {
        string[] parts = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            // "0.##" keeps at most two decimals and drops trailing zeros: Format(1.5f, 2f) gives
            // "(1.5, 2)".
            parts[i] = values[i].ToString("0.##", CultureInfo.InvariantCulture);
        }
        return "(" + string.Join(", ", parts) + ")";
    }
}
