using System;
using UnityEngine;

/// <summary>
/// Fires ButtonFiredResponse when tapped while touches are handled.
/// </summary>
public class UIButton : MonoBehaviour
{
    public event Action ButtonFiredResponse;

    private void OnMouseUpAsButton()
    {
        if (TouchManager.Instance.IsHandlingTouches && ButtonFiredResponse != null)
            ButtonFiredResponse();
    }
}
