/*
 * An initializer asset that starts the game's services in a fixed order and then raises Succeeded
 * at once. Localization loads first because the data server client is set up with its language,
 * and only when no client exists yet. Configuration, the prewarmed camera and event quest
 * singletons, and the store callbacks and pony lock state follow.
 */
using PocketPonies.QuestSystem;
using PocketPonies.Utilities;
using TelraTia.Initialization.Modules;
using UnityEngine;

namespace TelraTia.Initialization
{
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
