/*
 * Sets up the flow manager singleton from a settings asset: assigns the loading-screen and overlay
 * prefabs, initializes it with a resource path and starting view key, then reports success.
 */
using UnityEngine;
using TelraTia.Flow;
using TelraTia.Initialization.Modules;

[CreateAssetMenu(fileName = "FlowManagerInitializer", menuName = "ScriptableObjects/FlowManager/Module Initializer")]
public class FlowManagerInitializer : ModuleInitializer<FlowManagerSettings>
{
    protected override void InitializeModule()
    {
        FlowManager.Instance.LoadingScreenPrefab = m_Settings.LoadingScreen;
        FlowManager.Instance.OverlayPrefab = m_Settings.Overlay;
        FlowManager.Instance.Initialize(m_Settings.FlowResourcePath, m_Settings.InitialViewKey);
        OnSuccess();
    }

    protected override bool IsModuleInitialized()
    {
        // Counts as initialized whenever the singleton instance exists, without checking whether
        // Initialize has run.
        return !FlowManager.IsInstanceNull;
    }
}
