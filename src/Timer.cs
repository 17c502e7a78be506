/*
 * A frame-driven countdown. Its owner calls Update each frame to add Time.deltaTime, and once the
 * elapsed time reaches the duration the timer stops and invokes m_OnDone a single time. Stop keeps
 * the elapsed time, while Start resets it to zero.
 */
using System;
using UnityEngine;

public class Timer
{
    public Action m_OnDone;

    private float m_Duration;
    private float m_Time;
    private bool m_IsRunning;

    public Timer(float duration, bool start)
    {
        m_Duration = duration;
        m_IsRunning = start;
    }

    public void Start(float duration)
    {
        m_Duration = duration;
        m_Time = 0f;
        m_IsRunning = true;
    }

    public void Stop()
    {
        m_IsRunning = false;
    }

    public void Update()
    {
        if (!m_IsRunning)
            return;

        m_Time += Time.deltaTime;
        if (m_Time >= m_Duration)
        {
            m_IsRunning = false;
            m_OnDone?.Invoke();
        }
    }
}
