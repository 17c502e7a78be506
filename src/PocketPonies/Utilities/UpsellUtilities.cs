/*
 * Tracks whether the timed pack timer runs; it starts true and this class can only turn it off.
 */
namespace PocketPonies.Utilities
{
    public class UpsellUtilities
    {
        public bool IsTimedPackTimerRunning { get; private set; } = true;

        public void StopTimedPackTimer()
        {
            IsTimedPackTimerRunning = false;
        }
    }
}
