/*
 * A themed event is accessible only while the device is online and a themed event is running now.
 */
namespace PocketPonies.ThemedEvent
{
    public static class ThemedEventManager
    {
        public static bool IsAccessible => BudgeInternetReachability.IsReachable && Singleton<TimedEventManager>.Instance.GetActiveEventOfType(eTimedEvent.THEMED_EVENT) != null;
    }
}
