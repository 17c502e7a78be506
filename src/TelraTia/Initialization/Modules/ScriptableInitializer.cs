/*
 * Base asset for startup steps: Initialize does the work, and the subclass calls OnSuccess,
 * possibly later, to notify Succeeded listeners with itself as the argument.
 */
using System;
using UnityEngine;

namespace TelraTia.Initialization.Modules
{
    public abstract class ScriptableInitializer : ScriptableObject
    {
        public event Action<ScriptableInitializer> Succeeded;

        public abstract void Initialize();

        protected void OnSuccess()
        {
            if (Succeeded != null)
                Succeeded(this);
        }
    }
}
