/*
 * Raises ButtonFiredResponse when a click is pressed and released over this object's collider,
 * unless the touch manager has turned touch handling off.
 */
using System;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public event Action ButtonFiredResponse;

    private void OnMouseUpAsButton()
    {
        if (TouchManager.Instance.IsHandlingTouches && ButtonFiredResponse != null)
            ButtonFiredResponse();
    }
}
