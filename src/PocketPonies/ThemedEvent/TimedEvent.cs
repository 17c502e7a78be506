using System;
using System.Globalization;

namespace PocketPonies.ThemedEvent
{
    /// <summary>
    /// Start and End are UTC dates, such as "2026-12-01T00:00:00Z".
    /// </summary>
    [Serializable]
    public class TimedEvent
    {
        public string Id;
        public string Type;
        public string Start;
        public string End;

        public eTimedEvent EventType => (eTimedEvent)Type;
        public DateTime StartDate => Parse(Start);
        public DateTime EndDate => Parse(End);

        private static DateTime Parse(string date)
        {
            return DateTime.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }
    }
}
