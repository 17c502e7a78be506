/*
 * Moves between views, each held in its own scene. A JSON resource fills two tables: view keys to
 * scene names, and action keys to the view keys they lead to. TriggerAction records the next view
 * and closes the current one; when OnViewClosed is then called, it loads that view's scene, and
 * OnViewStarted hands the new view the pending parameters and removes any loading screen.
 * Initialize must run before LaunchFromScene or OpenView.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FlowManager : SingletonComponent<FlowManager>
{
    /// <summary>
    /// Key is a view key, Value is the name of the scene that holds that view.
    /// </summary>
    [SerializeField] private List<StringEntry> m_Views;
    /// <summary>
    /// Key is an action key, Value is the view key that the action opens.
    /// </summary>
    [SerializeField] private List<StringEntry> m_Actions;

    private string m_InitialViewKey;
    private string m_NextViewKey;
    /// <summary>
    /// Parameters for the view being loaded, kept across the scene load until OnViewStarted takes
    /// them.
    /// </summary>
    private Dictionary<string, object> m_NextParameters;
    private View m_CurrentView;
    private GameObject m_LoadingScreen;

    public GameObject LoadingScreenPrefab { get; set; }
    public GameObject OverlayPrefab { get; set; }
    public string LastUsedActionKey { get; private set; }

    public void Initialize(string flowResourcePath, string initialViewKey)
    {
        // Overwrites the serialized lists from the JSON resource; fields it does not name keep
        // their current values.
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>(flowResourcePath).text, this);
        m_InitialViewKey = initialViewKey;
        // The overlay is created once here and kept across scene loads.
        if (OverlayPrefab != null)
            DontDestroyOnLoad(Instantiate(OverlayPrefab));
    }

    public void LaunchFromScene(Scene scene, bool showLoadingScreen)
    {
        // If the scene that started is already some view's scene, nothing is opened; otherwise, as
        // when starting from Boot, the initial view's scene is loaded.
        if (!m_Views.Exists(view => view.Value == scene.name))
            OpenView(m_InitialViewKey, new Dictionary<string, object>(), showLoadingScreen);
    }

    public void OpenView(string viewKey, Dictionary<string, object> parameters, bool showLoadingScreen)
    {
        m_NextParameters = parameters;
        // At most one loading screen exists at a time; it survives the scene load and is removed
        // in OnViewStarted.
        if (showLoadingScreen && LoadingScreenPrefab != null && m_LoadingScreen == null)
        {
            m_LoadingScreen = Instantiate(LoadingScreenPrefab);
            DontDestroyOnLoad(m_LoadingScreen);
        }

        // An unknown view key makes Find return null, and reading Value then throws
        // NullReferenceException.
        SceneManager.LoadScene(m_Views.Find(view => view.Key == viewKey).Value);
    }

    public void TriggerAction(string actionKey)
    {
        LastUsedActionKey = actionKey;
        // An unknown action key throws here, before the current view is asked to close.
        m_NextViewKey = m_Actions.Find(action => action.Key == actionKey).Value;
        // Needs a view to have started, because m_CurrentView is set only in OnViewStarted.
        m_CurrentView.CloseView(new Dictionary<string, object>());
    }

    public void OnViewStarted(View view)
    {
        // A view that started without OpenView gets an empty dictionary; clearing the field means
        // one view's parameters never reach the next.
        Dictionary<string, object> parameters = m_NextParameters ?? new Dictionary<string, object>();
        m_NextParameters = null;
        m_CurrentView = view;
        Destroy(m_LoadingScreen);
        // OnViewLoaded runs before OpenView, and both get the same dictionary.
        view.OnViewLoaded(parameters);
        view.OpenView(parameters);
    }

    public void OnViewClosed(Dictionary<string, object> parameters)
    {
        // If no action has set a next view, closing loads nothing; otherwise the closing view's
        // parameters pass to the next view, shown behind a loading screen.
        if (m_NextViewKey != null)
            OpenView(m_NextViewKey, parameters, true);
    }
}
