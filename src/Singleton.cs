/// <summary>
/// Lazily creates one shared T on the first Instance read; IsInstanceNull checks without creating
/// it.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T s_Instance;

    public static bool IsInstanceNull => s_Instance == null;
    public static T Instance => s_Instance ?? (s_Instance = new T());
}
