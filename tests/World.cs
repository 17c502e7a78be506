/*
 * Shared test harness. It resets static game state and writes a save file, loads scenes, advances
 * the player loop, and finds, reads and taps objects by path. It also captures console output.
 * Parallel test runs are disabled because all of this state is static: the singletons,
 * Application, the player loop and the console.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using PocketPonies;
using TelraTia.UnityIAP;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class World
{
    /// <summary>
    /// The save text is written as "key = value; key = value". For example, "EQ_1_Progress = 3;
    /// EQ_4_Collected = True" becomes two tab-separated lines in save.txt.
    /// </summary>
    public static void Reset(string save = null)
    {
        PlayerLoop.Reset();
        // Each reset uses a fresh temp folder, so no save carries over between tests.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("tests").FullName;
        if (save != null)
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "save.txt"), save.Replace(" = ", "\t").Replace("; ", "\n"));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Clears the cached instance of Singleton<T> for every concrete, non-generic class in the
        // game assembly. Classes that break Singleton's constraints make MakeGenericType throw
        // ArgumentException, and the catch skips them.
        foreach (Type type in typeof(View).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters))
        {
            try
            {
                typeof(Singleton<>).MakeGenericType(type).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
            catch (ArgumentException)
            {
            }
        }
        // The store's purchase events are static, so handlers left over from earlier tests are
        // dropped.
        foreach (string name in new[] { "PurchaseSucceeded", "PurchaseRestoreSucceeded" })
            typeof(Store).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // The diorama order list is static and grows as ponies unlock, so it is emptied here.
        eSaddlebagDiorama.DioramaOrderList.Clear();
        Program.RegisterScenes();
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // Three frames give the loaded scene time to start up before tests assert.
        Frames(3);
    }

    public static void Frames(int count, float deltaTime = 1f / 30f)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.RunFrame(deltaTime);
    }

    public static GameObject Find(string path) => GameObject.Find(path);
    public static string Text(string path) => Find(path).GetComponent<TextMesh>().text;
    /// <summary>
    /// A tap sends OnMouseUpAsButton to the object's components rather than simulating touch input.
    /// </summary>
    public static void Tap(string path) => Find(path).SendMessage("OnMouseUpAsButton");

    /// <summary>
    /// The console is restored in finally even when the action throws. Only text written through
    /// Console, such as the Debug stub's output, is captured.
    /// </summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
