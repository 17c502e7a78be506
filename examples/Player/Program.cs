// The host's part: stands in for the Unity player. It registers the scenes, loads one, then takes commands
// from standard input: run frames, tap an object, switch the network, print what the screen shows.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using PocketPonies.QuestSystem;
using TelraTia.Initialization;
using TelraTia.Initialization.Modules;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Scene names registered below; Main loads BOOT_SCENE when no scene is named on the command
    /// line.
    /// </summary>
    public const string BOOT_SCENE = "Boot";
    public const string EVENT_QUESTS_SCENE = "EventQuests";

    /// <summary>
    /// Pairs each scene name with a callback that builds that scene's objects in code.
    /// </summary>
    public static void RegisterScenes()
    {
        SceneManager.Register(BOOT_SCENE, () =>
        {
            GameObject boot = new GameObject("AppInitializer");
            // The object stays inactive while the private m_ModuleInitializers field is set by
            // reflection, so the only entry, the flow-manager initializer loaded from Resources,
            // is in place before the object is switched back on.
            boot.SetActive(false);
            AppInitializer initializer = boot.AddComponent<AppInitializer>();
            typeof(AppInitializer).GetField("m_ModuleInitializers", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(initializer, new ModuleInitializer[] { Resources.Load<FlowManagerInitializer>("Initialization/FlowManagerInitializer") });
            boot.SetActive(true);
        });
        SceneManager.Register(EVENT_QUESTS_SCENE, () =>
        {
            new GameObject("EventQuestsScreen").AddComponent<EventQuestsScreenView>();
            new GameObject("EventQuestsVO").AddComponent<EventQuestsVOEventHandler>();
        });
    }

    public static void Main(string[] args)
    {
        // "--save DIR" keeps saved data in that folder so it carries over between runs; without it
        // each run starts in a new temporary folder. "--save" must be followed by a path.
        int save = Array.IndexOf(args, "--save");
        Application.persistentDataPath = save >= 0 ? Path.GetFullPath(args[save + 1]) : Directory.CreateTempSubdirectory("player").FullName;
        // The scene is the first argument that is neither "--save" nor the value after it; e.g.
        // "--save out EventQuests" gives EventQuests, and "--save out" alone gives Boot.
        string scene = args.Where((arg, i) => arg != "--save" && (i == 0 || args[i - 1] != "--save")).FirstOrDefault() ?? BOOT_SCENE;

        RegisterScenes();
        SceneManager.LoadScene(scene);
        // One frame runs before commands are read, so the first command sees the scene after its
        // first update.
        PlayerLoop.RunFrame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splits into at most two words, so "tap A B" looks for an object named "A B".
            string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            // Echoes each non-blank command so the output shows which command produced which
            // lines.
            Console.WriteLine("> " + line);
            switch (words[0])
            {
                case "frames":
                    // With no count one frame runs; zero or a negative count runs none, and a
                    // count that isn't a number throws.
                    for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0; i--)
                        PlayerLoop.RunFrame();
                    break;
                case "tap":
                    // GameObject.Find returns only active objects, so a hidden object gets the
                    // message below.
                    GameObject target = GameObject.Find(words[1]);
                    if (target == null)
                        Console.WriteLine("No active object " + words[1]);
                    else
                        target.SendMessage("OnMouseUpAsButton");
                    break;
                case "network":
                    // Any word other than "off" counts as on; BudgeInternetReachability picks up
                    // the change on its next Update.
                    Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "screen":
                    PrintScreen();
                    break;
                default:
                    Console.WriteLine("Commands: frames [N], tap NAME, network off|on, screen");
                    break;
            }
        }
    }

    /// <summary>
    /// Prints the active scene, then every TextMesh and TextMeshPro with its path and text, then
    /// every UIButton's path.
    /// </summary>
    private static void PrintScreen()
    {
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        foreach (Component text in UnityEngine.Object.FindObjectsOfType<Component>().Where(c => c is TextMesh || c is TextMeshPro))
            Console.WriteLine(PathOf(text.transform) + ": " + (text is TextMesh mesh ? mesh.text : ((TextMeshPro)text).text));
        foreach (UIButton button in UnityEngine.Object.FindObjectsOfType<UIButton>())
            Console.WriteLine("[button] " + PathOf(button.transform));
    }

    private static string PathOf(Transform transform)
    {
        // Joins names from the root down with slashes, e.g. "Canvas/Title" for Title under Canvas.
        return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
    }
}
