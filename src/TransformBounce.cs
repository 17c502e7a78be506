/*
 * Moves an object's local position from StartPosition through a list of waypoints, each with its
 * own duration and easing. StartBounce snaps the object to the start and clears earlier callbacks.
 * It then begins at once or after a delay through the Timer. Update then advances the elapsed
 * time, and UpdatePosition finds the current segment and interpolates within it. Past the last
 * waypoint, the object snaps there and the done callback runs once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TransformBounce : MonoBehaviour
{
    private Action m_OnBounceStart;
    private Action m_OnBounceDone;

    [Header("Item to Move")]
    [SerializeField] private GameObject m_ItemToMove;

    [Header("Bounce Properties")]
    [Header("Start")]
    [SerializeField] private Vector3 m_StartPosition;
    [SerializeField] private float m_DefaultDelay;

    [SerializeField]
    [Header("Bounces")]
    private List<BounceValue> m_BounceValues;
    private float m_Time;
    private Timer m_Timer = new Timer(0f, false);
    private bool m_IsUpdatingBounce;
    private float m_TempTime;
    private float m_TempRatio;

    [SerializeField]
    [Header("Pause Functionality")]
    private bool m_IsHandlingPauseManager = true;
    private Vector3 m_PreviousPosition = Vector3.zero;

    public GameObject ItemToMove
    {
        get { return m_ItemToMove; }
        set { m_ItemToMove = value; }
    }

    public Vector3 StartPosition => m_StartPosition;
    public bool IsUpdating => m_IsUpdatingBounce;

    /// <summary>
    /// The sum of every segment's duration, excluding any start delay.
    /// </summary>
    public float TotalTime
    {
        get
        {
            float time = 0f;
            for (int i = 0; i < m_BounceValues.Count; i++)
            {
                time += m_BounceValues[i].TimeToBounce;
            }

            return time;
        }
    }

    protected virtual void Update()
    {
        if (PauseManager.Instance.IsPaused && m_IsHandlingPauseManager)
        {
            return;
        }

        // The timer advances even when no bounce is running, so a delayed start can fire.
        m_Timer.Update();

        if (m_IsUpdatingBounce)
        {
            m_Time += Time.deltaTime;
            UpdatePosition();
        }
    }

    public virtual void Initialize()
    {
        if (m_ItemToMove != null)
        {
            m_ItemToMove.transform.localPosition = m_StartPosition;
        }
    }

    public virtual void Initialize(Vector3 startPosition, bool adjustFirstBounceTime)
    {
        if (adjustFirstBounceTime)
        {
            // Scales the first duration by the distance ratio. Example: 1 s for 10 units, from a
            // new start 5 units away, becomes 0.5 s. The result is written into the list and
            // m_StartPosition changes, so a later call scales from this new value.
            m_BounceValues[0].TimeToBounce = m_BounceValues[0].TimeToBounce *
                                             (Vector3.Distance(startPosition, m_BounceValues[0].Position) /
                                              Vector3.Distance(m_StartPosition, m_BounceValues[0].Position));
        }

        m_StartPosition = startPosition;
    }

    public virtual void StartBounce(Action onBounceDone = null, Action onBounceStart = null)
    {
        StartBounce(m_DefaultDelay, onBounceDone, onBounceStart);
    }

    /// <summary>
    /// Replaces any callbacks from a previous call and cancels its bounce or pending start; the item
    /// snaps to StartPosition at once, even while a delay is still pending.
    /// </summary>
    public virtual void StartBounce(float delay, Action onBounceDone = null, Action onBounceStart = null)
    {
        StopBounce(false);
        m_OnBounceDone = onBounceDone;
        m_OnBounceStart = onBounceStart;

        m_ItemToMove.transform.localPosition = m_StartPosition;

        if (delay <= 0f)
        {
            DoStartBounce();
        }
        else
        {
            m_Timer.m_OnDone = DoStartBounce;
            m_Timer.Start(delay);
        }
    }

    public void StopBounce(bool forceToFinalPosition)
    {
        m_Timer.Stop();
        m_IsUpdatingBounce = false;

        // A stopped bounce never reports start or done to its old callbacks.
        m_OnBounceStart = null;
        m_OnBounceDone = null;

        if (forceToFinalPosition && m_BounceValues.Count > 0)
        {
            m_ItemToMove.transform.localPosition = m_BounceValues[m_BounceValues.Count - 1].Position;
        }
    }

    protected void OnBounceDone()
    {
        if (m_BounceValues.Count > 0)
        {
            m_ItemToMove.transform.localPosition = m_BounceValues[m_BounceValues.Count - 1].Position;
        }

        m_IsUpdatingBounce = false;

        if (m_OnBounceDone != null)
        {
            // The callback is cleared before it is invoked. This lets the callback start a new
            // bounce without its new done callback being wiped.
            Action action = m_OnBounceDone;

            m_OnBounceDone = null;
            action();
        }
    }

    private void DoStartBounce()
    {
        // The start callback runs before the clock resets, whether the start was immediate or came
        // from the timer.
        if (m_OnBounceStart != null)
        {
            m_OnBounceStart();
        }

        m_Time = 0;
        m_IsUpdatingBounce = true;
    }

    private void UpdatePosition()
    {
        m_TempTime = 0f;
        m_PreviousPosition = m_StartPosition;
        // Walks the segments, accumulating their end times. Example: with durations 0.2 and 0.3
        // and m_Time 0.35, the first segment is passed. The second segment's ratio (0.35 − 0.2) /
        // 0.3 = 0.5 is eased, and the position is lerped from waypoint 0 toward waypoint 1.
        for (int i = 0; i < m_BounceValues.Count; i++)
        {
            if (m_Time < m_TempTime + m_BounceValues[i].TimeToBounce)
            {
                m_TempRatio = InterpolateValue.GetValue(m_BounceValues[i].Easing,
                    (m_Time - m_TempTime) / m_BounceValues[i].TimeToBounce, 1f, 0f);
                m_ItemToMove.transform.localPosition =
                    Vector3.Lerp(m_PreviousPosition, m_BounceValues[i].Position, m_TempRatio);
                return;
            }
            m_PreviousPosition = m_BounceValues[i].Position;
            m_TempTime += m_BounceValues[i].TimeToBounce;
        }

        // Reached only when m_Time is beyond every segment, or when the list is empty.
        OnBounceDone();
    }

    [Serializable]
    private class BounceValue
    {
        public float TimeToBounce;
        public Vector3 Position = Vector3.zero;
        public InterpolateValue.EaseType Easing = InterpolateValue.EaseType.QuadIn;
    }
}
