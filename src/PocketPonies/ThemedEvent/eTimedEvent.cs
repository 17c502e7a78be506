/*
 * String-backed type tag for timed events; THEMED_EVENT is the named value, and any string
 * converts explicitly into a new instance.
 */
namespace PocketPonies.ThemedEvent
{
    public class eTimedEvent : StringEnum<eTimedEvent>
    {
        public static readonly eTimedEvent THEMED_EVENT = new eTimedEvent("THEMED_EVENT");

        private eTimedEvent(string value) : base(value)
        {
        }

        public static explicit operator eTimedEvent(string value) => new eTimedEvent(value);
    }
}
