using System;
using UnityEngine;

/// <summary>
/// A timeline signal's receiver: the timeline calls Trigger.
/// </summary>
public class CallbackEvent : MonoBehaviour
{
    public event Action OnEventTriggered;

    public void Trigger()
    {
        if (OnEventTriggered != null)
            OnEventTriggered();
    }
}
