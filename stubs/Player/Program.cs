// Stand-in for the engine's player: loads a scene (its root objects that the code finds by name,
// and the object "EnterPoint" with the scene's entry component), runs the frames, and takes what a
// user does as lines on standard input: `key <KeyCode>`, `hold <KeyCode>`, `release <KeyCode>`,
// `mouse <x> <y>`, `click <object>`, `type <object> <text>`, `wait <frames>`, `dump` and `quit`.
// The renderer is not rebuilt: `dump` prints the active objects with the texts of their text
// components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>Each scene: the entry component (with the values that the scene gives its fields,
    /// "Field=Value"), and the root objects that the code looks up by name
    /// or tag ("Name", "Name#Tag", then ": Component, ..." for their components). Roots whose
    /// children the code looks up too are views in src/Resources/Scenes/&lt;scene&gt;/, or a view
    /// that another scene shares ("@path").</summary>
    private static readonly Dictionary<string, (string entry, string[] roots)> Scenes = new Dictionary<string, (string, string[])>
    {
        ["MainMenu"] = ("EnterPointMainMenu", new[] { "KeyboardMapper#KeyboardMapper: KeyboardInputMapper", "TwitchController: TwitchIRC", "tk2dGuiCamera: tk2dCamera", "LowerBorder", "UpperBorder" }),
        ["cutscene"] = ("EnterPointCutscene", new[] { "AssetRootCutscene: CutsceneController", "CameraZoom#MainCamera: Camera, tk2dCamera", "Logo" }),
        ["test2"] = ("EnterPoint Level=Lvl01", new[] { "tk2dCamera#MainCamera: Camera, tk2dCamera", "KeyboardMapper#KeyboardMapper: KeyboardInputMapper", "TwitchController: TwitchIRC", "@Scenes/MainMenu/AssetRoot" }),
        ["Workshop"] = ("EnterPointWorkshop", new[] { "tk2dCamera#MainCamera: Camera, tk2dCamera", "KeyboardMapper#KeyboardMapper: KeyboardInputMapper" }),
    };

    private const int FramesAtEnd = 10;

    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "MainMenu";
        if (!Load(scene))
            return 2;
        Frames(1);
        string line;
        while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            switch (words[0])
            {
                case "key":
                    if (words.Length < 2 || !Enum.TryParse(words[1], true, out KeyCode key))
                    {
                        Console.WriteLine("unknown key: " + line);
                        break;
                    }
                    Input.PressKey(key);
                    Frames(2);
                    break;
                case "hold":
                case "release":
                    if (words.Length < 2 || !Enum.TryParse(words[1], true, out KeyCode held))
                    {
                        Console.WriteLine("unknown key: " + line);
                        break;
                    }
                    Input.SetKey(held, words[0] == "hold");
                    break;
                case "mouse":
                    if (words.Length < 3 || !float.TryParse(words[1], out float x) || !float.TryParse(words[2], out float y))
                    {
                        Console.WriteLine("mouse <x> <y>: " + line);
                        break;
                    }
                    Mouse(x, y);
                    break;
                case "click":
                    if (words.Length < 2 || !Click(words[1]))
                        Console.WriteLine("no active object: " + line);
                    break;
                case "type":
                    if (words.Length < 2 || !TypeInto(words[1], string.Join(" ", words.Skip(2))))
                        Console.WriteLine("no active input field: " + line);
                    break;
                case "wait":
                    Frames(words.Length > 1 && int.TryParse(words[1], out int n) ? n : 1);
                    break;
                case "dump":
                    Dump();
                    break;
                case "quit":
                    PlayerLoop.QuitRequested = true;
                    break;
                default:
                    Console.WriteLine("commands: key <KeyCode>, hold <KeyCode>, release <KeyCode>, mouse <x> <y>, click <object>, type <object> <text>, wait <frames>, dump, quit");
                    break;
            }
        }
        if (!PlayerLoop.QuitRequested)
            Frames(FramesAtEnd);
        if (PlayerLoop.Exceptions.Count > 0)
        {
            Console.Error.WriteLine(PlayerLoop.Exceptions.Count + " exception(s) in the game's code");
            return 1;
        }
        return 0;
    }

    /// <summary>The pointer moves to the screen point, off any widget.</summary>
    public static void Mouse(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0f);
        UICamera.hoveredObject = null;
    }

    /// <summary>A touch on the widget (by name or path, as GameObject.Find takes it): the pointer
    /// comes onto it (it moves, and for two frames the engine tells the widget that the pointer is
    /// over it), goes down for a frame and up, as the game's taps read it, then NGUI sends the
    /// widget its click. Where the widget stands on screen is the renderer's, which is not here,
    /// so the pointer moves by a pixel.</summary>
    public static bool Click(string name)
    {
        GameObject widget = GameObject.Find(name);
        if (widget == null)
            return false;
        UICamera.hoveredObject = widget;
        Input.mousePosition += Vector3.right;
        for (int i = 0; i < 2; i++)
        {
            Frames(1);
            widget.SendMessage("OnMouseOver", null, SendMessageOptions.DontRequireReceiver);
        }
        Input.PressKey(KeyCode.Mouse0);
        Frames(2);
        UICamera.Notify(widget, "OnClick", null);
        return true;
    }

    /// <summary>Types the text into the input field (by name or path).</summary>
    public static bool TypeInto(string name, string text)
    {
        UIInput field = GameObject.Find(name)?.GetComponent<UIInput>();
        if (field == null)
            return false;
        field.value = text;
        return true;
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count && !PlayerLoop.QuitRequested; i++)
        {
            PlayerLoop.Step();
            if (PlayerLoop.RequestedLevel != null && !Load(PlayerLoop.RequestedLevel))
                PlayerLoop.QuitRequested = true;
        }
    }

    public static bool Load(string scene)
    {
        if (!Scenes.TryGetValue(scene, out var setup))
        {
            Console.Error.WriteLine("no scene " + scene + "; scenes: " + string.Join(", ", Scenes.Keys));
            return false;
        }
        string[] entrySpec = setup.entry.Split(' ');
        Type entry = FindType(entrySpec[0]);
        PlayerLoop.ClearScene();
        PlayerLoop.SceneLoaded(scene);
        foreach (string root in setup.roots)
        {
            if (root.StartsWith("@"))
            {
                GameObject view = Resources.Load<GameObject>(root.Substring(1));
                UnityEngine.Object.Instantiate(view).name = view.name;
                continue;
            }
            string[] parts = root.Split(':');
            string[] nameAndTag = parts[0].Trim().Split('#');
            var go = new GameObject(nameAndTag[0]);
            if (nameAndTag.Length > 1)
                go.tag = nameAndTag[1];
            if (parts.Length > 1)
            {
                foreach (string type in parts[1].Split(',').Select(t => t.Trim()))
                    go.AddComponent(FindType(type));
            }
        }
        foreach (GameObject view in Resources.LoadAll<GameObject>("Scenes/" + scene))
            UnityEngine.Object.Instantiate(view).name = view.name;
        var enterPoint = new GameObject("EnterPoint");
        enterPoint.SetActive(false);
        Component component = enterPoint.AddComponent(entry);
        foreach (string setting in entrySpec.Skip(1))
        {
            string[] pair = setting.Split('=');
            FieldInfo field = entry.GetField(pair[0]);
            field.SetValue(component, Enum.Parse(field.FieldType, pair[1]));
        }
        enterPoint.SetActive(true);
        return true;
    }

    private static Type FindType(string name)
    {
        foreach (string assembly in new[] { "Assembly-CSharp", "Assembly-CSharp-firstpass", "UnityEngine" })
        {
            Type type = Assembly.Load(assembly).GetTypes().FirstOrDefault(t => t.FullName == name || t.Name == name);
            if (type != null)
                return type;
        }
        return null;
    }

    private static void Dump()
    {
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null))
            Dump(go, 0);
    }

    private static void Dump(GameObject go, int depth)
    {
        if (!go.activeInHierarchy)
            return;
        var texts = new List<string>();
        foreach (Component c in go.GetComponents<Component>())
        {
            PropertyInfo text = c.GetType().GetProperty("text", BindingFlags.Public | BindingFlags.Instance);
            if (text != null && text.PropertyType == typeof(string) && !string.IsNullOrEmpty(text.GetValue(c) as string))
                texts.Add((string)text.GetValue(c));
        }
        string shown = string.Join(" | ", texts);
        // What stands in the world (has a collider) shows where it stands.
        string at = go.GetComponent<Collider>() != null ? " @ " + go.transform.position : "";
        Console.WriteLine(new string(' ', depth * 2) + go.name + at + (shown.Length > 0 ? ": \"" + shown + "\"" : ""));
        for (int i = 0; i < go.transform.childCount; i++)
            Dump(go.transform.GetChild(i).gameObject, depth + 1);
    }
}
