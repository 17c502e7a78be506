/*
 * Gives one shared component of type T. Instance reuses the cached one or an active one found in
 * the scene, and otherwise builds a GameObject that survives scene loads to hold a new one.
 * IsInstanceNull caches what it finds, and PrewarmInstance forces this to happen early.
 */
using UnityEngine;

public class SingletonComponent<T> : MonoBehaviour where T : Component
{
    private static T s_Instance;

    public static bool IsInstanceNull => s_Instance == null && (s_Instance = FindObjectOfType<T>()) == null;

    public static T Instance
    {
        get
        {
            if (IsInstanceNull)
            {
                GameObject owner = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(owner);
                s_Instance = owner.AddComponent<T>();
            }

            return s_Instance;
        }
    }

    public static void PrewarmInstance()
    {
        _ = Instance;
    }
}
