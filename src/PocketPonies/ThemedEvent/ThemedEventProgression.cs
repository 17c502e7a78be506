/*
 * Saved flag for whether the map button FTUX has been seen; false until set, and kept across runs.
 */
namespace PocketPonies.ThemedEvent
{
    public static class ThemedEventProgression
    {
        private const string MAP_BUTTON_FTUX_KEY = "HasSeenMapButtonFtux";

        public static bool HasSeenMapButtonFtux
        {
            get => SaveManager.Instance.Load(MAP_BUTTON_FTUX_KEY, false);
            set => SaveManager.Instance.Save(MAP_BUTTON_FTUX_KEY, value);
        }
    }
}
