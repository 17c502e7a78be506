using UnityEngine;

/// <summary>
/// Holds the one component of type T: Instance finds it, or creates it on an object kept across scenes.
/// </summary>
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
