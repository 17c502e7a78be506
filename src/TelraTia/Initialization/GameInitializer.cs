using PocketPonies.QuestSystem;
using PocketPonies.Utilities;
using TelraTia.Initialization.Modules;
using UnityEngine;

namespace TelraTia.Initialization
{
    /// <summary>
    /// Sets up the game's services, the store callbacks and the pony lock state before the flow launches.
    /// </summary>
    public class GameInitializer : ScriptableInitializer
    {
        [SerializeField]
        private string m_DataServerAppId;

        public override void Initialize()
        {
            LocalizationManager.Instance.InitWithSavedLanguage();
            if (DataServerClient.IsInstanceNull)
            {
                DataServerClient.Instance.Initialize(m_DataServerAppId, LocalizationManager.Instance.Language, null, DataServerClient.eDataServerCallbackMode.Single);
            }

            ConfigurationManager.Instance.Initialize();
            SingletonComponent<CameraManager>.PrewarmInstance();
            SingletonComponent<EventQuestManager>.PrewarmInstance();
            StoreUtilities.InitializeStoreCallbacks();
            StoreUtilities.InitializePonyLockState();
            OnSuccess();
        }
    }
}
