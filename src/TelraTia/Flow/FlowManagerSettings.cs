/*
 * Serializable plain data that configures the flow manager; it holds no logic.
 */
using System;
using UnityEngine;

namespace TelraTia.Flow
{
    [Serializable]
    public class FlowManagerSettings
    {
        public GameObject LoadingScreen;
        public GameObject Overlay;
        public string FlowResourcePath;
        public string InitialViewKey;
    }
}
