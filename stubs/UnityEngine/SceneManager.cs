// Stand-in for the Unity engine (UnityEngine.SceneManagement): a scene is what the host registered under its name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        private static Scene s_ActiveScene;
        private static string s_Pending;

        public static void Register(string sceneName, Action build) => s_Scenes[sceneName] = build;
        public static Scene GetActiveScene() => s_ActiveScene;
        public static void LoadScene(string sceneName) => s_Pending = sceneName;

        internal static void LoadPending()
        {
            if (s_Pending == null)
                return;
            GameObject.s_All.Where(g => g.transform.parent == null && !g.m_Persistent).ToList().ForEach(Object.Destroy);
            s_ActiveScene = new Scene { name = s_Pending };
            s_Pending = null;
            // An unregistered name still becomes the active scene, left empty; Unity reports an
            // error instead.
            if (s_Scenes.TryGetValue(s_ActiveScene.name, out var build))
                build();
        }
    }
}
