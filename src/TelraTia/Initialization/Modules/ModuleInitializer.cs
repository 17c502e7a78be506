/*
 * Base initializers for modules. On Initialize, the generic form reports success at once when its
 * module is already set up; otherwise it calls InitializeModule, which must call OnSuccess itself
 * when done.
 */
using UnityEngine;

namespace TelraTia.Initialization.Modules
{
    public abstract class ModuleInitializer : ScriptableInitializer
    {
    }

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
