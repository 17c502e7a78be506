using System;
using System.Collections.Generic;
using TelraTia.Initialization.Modules;
using TelraTia.Initialization.Telemetry;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TelraTia.Initialization
{
    public class AppInitializer : MonoBehaviour
    {
        private const string DEBUG_TAG = "Initialization";

        [SerializeField]
        private const string GAME_INITIALIZER_PATH = "Initialization/GameInitializer";

        private static readonly IList<Action> m_PostInitializationActions = new List<Action>()
        {
            TelemetryEvents.Launch,
            AppFlow.Launch,
        };

        [SerializeField]
        [Tooltip("Framework module initializers (in initialization order).")]
        private ModuleInitializer[] m_ModuleInitializers;

        private void Awake()
        {
            Initialize(m_ModuleInitializers, GAME_INITIALIZER_PATH);
        }

        private static void Initialize<T>(IList<T> initializers)
            where T : ScriptableInitializer
        {
            if (initializers != null)
            {
                int count = initializers.Count;
                for (int i = 0; i < count; i++)
                {
                    var initializer = initializers[i];
                    if (initializer != null)
                        initializer.Initialize();
                }
            }
        }

        private static void Initialize(
            ModuleInitializer[] modules,
            string gameInitializerPath)
        {
            try
            {
                Initialize(modules);
                var initializer = Resources.Load<GameInitializer>(gameInitializerPath);
                if (initializer != null)
                {
                    initializer.Succeeded -= OnGameInitializerSuccess;
                    initializer.Succeeded += OnGameInitializerSuccess;
                    initializer.Initialize();
                }
                else
                {
                    Debudge.LogWarningFormat(
                        DEBUG_TAG,
                        "Missing GameInitializer (\"Resources/{0}\").",
                        gameInitializerPath);

                    // Continue loading, just in case.
                    OnGameInitializerSuccess(null);
                }
            }
            catch (Exception ex)
            {
                Debudge.LogException(DEBUG_TAG, ex);
            }
        }

        private static void OnGameInitializerSuccess(ScriptableInitializer initializer)
        {
            var actions = m_PostInitializationActions;
            int count = actions.Count;
            for (int i = 0; i < count; i++)
            {
                var action = actions[i];
                if (action != null)
                    action();
            }
        }

        private static void Quit()
        {
            #if UNITY_EDITOR
            UnityEditor.EditorApplication.isPlaying = false;
            #else
            Application.Quit();
            #endif
        }
    }

    public static class AppFlow
    {
        public static void Launch()
        {
            var scene = SceneManager.GetActiveScene();
            if (!FlowManager.IsInstanceNull)
                FlowManager.Instance.LaunchFromScene(scene, true);
        }
    }
}
