// Stand-in for the telemetry service: logs the event it is given.
using UnityEngine;

namespace TelraTia.Initialization.Telemetry
{
    public static class TelemetryEvents
    {
        public static void Launch() => Debug.Log("Telemetry: Launch");
    }
}
