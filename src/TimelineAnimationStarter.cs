/*
 * Waits the serialized duration after Play, driven by Unity's Update, then calls the given
 * callback once; Pause stops it, and a later Play restarts from zero.
 */
using System;
using UnityEngine;

public class TimelineAnimationStarter : MonoBehaviour
{
    [SerializeField] private float m_Duration;

    private readonly Timer m_Timer = new Timer(0f, false);

    public void Play(Action onDone)
    {
        m_Timer.m_OnDone = onDone;
        m_Timer.Start(m_Duration);
    }

    public void Pause()
    {
        m_Timer.Stop();
    }

    private void Update()
    {
        m_Timer.Update();
    }
}
