/*
 * Formats countdowns as hh:mm:ss, with a day prefix once a day or more remains, and compares two
 * times by that text, so changes within the same second need no redraw.
 */
using System;

namespace PocketPonies.Utilities
{
    public static class TimeUtilities
    {
        public static DateTime CurrentTime => DateTime.UtcNow;

        public static bool ShouldUpdateTime(TimeSpan previous, TimeSpan current)
        {
            return GetTimerString(previous) != GetTimerString(current);
        }

        public static string GetTimerString(TimeSpan time)
        {
            if (time < TimeSpan.Zero)
                time = TimeSpan.Zero;

            // For 1 day 2 h 3 min 4 s this gives "1d 02:03:04"; under a day there is no prefix,
            // and negatives show as 00:00:00.
            return (time.Days > 0 ? time.Days + "d " : string.Empty) + time.ToString(@"hh\:mm\:ss");
        }
    }
}
