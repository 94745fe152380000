// Stand-in for the engine's player: loads a scene (its root objects that the code finds by name,
// and the object "EnterPoint" with the scene's entry component), runs the frames, and takes
// `key <KeyCode>`, `wait <frames>`, `dump` and `quit` lines on standard input. The renderer is not
// rebuilt: `dump` prints the active objects with the texts of their text components.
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
                    Console.WriteLine("commands: key <KeyCode>, wait <frames>, dump, quit");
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
        if (entry == null)
        {
            Console.Error.WriteLine("scene " + scene + ": its entry component " + entrySpec[0] + " is not in the build");
            return false;
        }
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
            field.SetValue(component, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, pair[1]) : Convert.ChangeType(pair[1], field.FieldType));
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
        Console.WriteLine(new string(' ', depth * 2) + go.name + (shown.Length > 0 ? ": \"" + shown + "\"" : ""));
        for (int i = 0; i < go.transform.childCount; i++)
            Dump(go.transform.GetChild(i).gameObject, depth + 1);
    }
}
