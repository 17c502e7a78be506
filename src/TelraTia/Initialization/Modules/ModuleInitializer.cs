using UnityEngine;

namespace TelraTia.Initialization.Modules
{
    public abstract class ModuleInitializer : ScriptableInitializer
    {
    }

    /// <summary>
    /// Initializes its module once; a module that is already up only reports success.
    /// </summary>
    public abstract class ModuleInitializer<TSettings> : ModuleInitializer
    {
        [SerializeField]
        protected TSettings m_Settings;

        public override void Initialize()
        {
            if (IsModuleInitialized())
                OnSuccess();
            else
                InitializeModule();
        }

        protected abstract void InitializeModule();

        protected abstract bool IsModuleInitialized();
    }
}
