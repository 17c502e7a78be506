// Stand-in for the data server client: keeps what it is given; there is no server.
using System;

public class DataServerClient
{
    public enum eDataServerCallbackMode
    {
        Single
    }

    private static DataServerClient s_Instance;

    public static bool IsInstanceNull => s_Instance == null;
    public static DataServerClient Instance => s_Instance ?? (s_Instance = new DataServerClient());

    public string AppId { get; private set; }
    public string Language { get; private set; }

    public void Initialize(string appId, string language, Action onReady, eDataServerCallbackMode callbackMode)
    {
        AppId = appId;
        Language = language;
    }
}
