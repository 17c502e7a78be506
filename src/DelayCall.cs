/*
 * Queues actions to run on this component's next Update.
 */
using System;
using System.Collections.Generic;

public class DelayCall : SingletonComponent<DelayCall>
{
    private List<Action> m_Calls = new List<Action>();

    public static void ByOneFrame(Action action)
    {
        Instance.m_Calls.Add(action);
    }

    private void Update()
    {
        // The list is swapped out before running, so actions queued during the run wait for the
        // following Update instead of running in the same loop.
        List<Action> calls = m_Calls;
        m_Calls = new List<Action>();
        calls.ForEach(call => call());
    }
}
