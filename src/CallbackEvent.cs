/*
 * Lets other code raise OnEventTriggered through Trigger; with no subscribers, Trigger does
 * nothing.
 */
using System;
using UnityEngine;

public class CallbackEvent : MonoBehaviour
{
    public event Action OnEventTriggered;

    public void Trigger()
    {
        if (OnEventTriggered != null)
            OnEventTriggered();
    }
}
