/*
 * Polls the platform's reachability on each Update and calls the registered callbacks when it
 * flips between reachable and not reachable, passing the new state.
 */
using System;
using UnityEngine;

public class BudgeInternetReachability : SingletonComponent<BudgeInternetReachability>
{
    private Action<bool> m_Callbacks;
    /// <summary>
    /// Starts from the reachability at construction, so the state already in place fires no
    /// callback; only later changes do.
    /// </summary>
    private bool m_IsReachable = IsReachable;

    public static bool IsReachable => Application.internetReachability != NetworkReachability.NotReachable;

    public void RegisterCallback(Action<bool> callback)
    {
        m_Callbacks += callback;
    }

    public void UnRegisterCallback(Action<bool> callback)
    {
        m_Callbacks -= callback;
    }

    private void Update()
    {
        if (m_IsReachable != IsReachable)
        {
            m_IsReachable = IsReachable;
            m_Callbacks?.Invoke(m_IsReachable);
        }
    }
}
