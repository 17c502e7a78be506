/*
 * Routes game-wide events to listeners by reflection: a listener is any object with an instance
 * method named exactly like the event. Register and Unregister keep one list per event without
 * duplicates, and Fire calls each listener's matching method with the sender and the argument
 * array.
 */
using System.Collections.Generic;
using System.Reflection;

public enum GameEvent
{
    TimedEventComplete,
    FTUX_ThemedEventButtonFired
}

public static class GameEvents
{
    /// <summary>
    /// A list is created on the first registration for its event and is never removed, even when it
    /// becomes empty.
    /// </summary>
    private static readonly Dictionary<GameEvent, List<object>> s_Listeners = new Dictionary<GameEvent, List<object>>();

    public static void Register(GameEvent gameEvent, object listener)
    {
        if (!s_Listeners.ContainsKey(gameEvent))
            s_Listeners.Add(gameEvent, new List<object>());
        if (!s_Listeners[gameEvent].Contains(listener))
            s_Listeners[gameEvent].Add(listener);
    }

    public static void Unregister(GameEvent gameEvent, object listener)
    {
        if (s_Listeners.ContainsKey(gameEvent))
            s_Listeners[gameEvent].Remove(listener);
    }

    public static void Fire(GameEvent gameEvent, object sender, params object[] args)
    {
        if (!s_Listeners.ContainsKey(gameEvent))
            return;

        // Loops over a copy, so listeners can register or unregister while they are being called.
        foreach (object listener in s_Listeners[gameEvent].ToArray())
        {
            // Each listener needs a method such as TimedEventComplete(object sender, object[]
            // args); without one, method is null and Invoke throws.
            MethodInfo method = listener.GetType().GetMethod(gameEvent.ToString(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // The params array is passed as one argument, not spread into separate parameters.
            method.Invoke(listener, new object[] { sender, args });
        }
    }
}
