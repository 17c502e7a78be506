/*
 * Turns a wipe object off or on and calls the given callback straight away, so onShown and
 * onHidden must not be null.
 */
using System;
using UnityEngine;

namespace PocketPonies
{
    public class SceneTransitionManager : SingletonComponent<SceneTransitionManager>
    {
        [SerializeField] private GameObject m_Wipe;

        public void ShowScreen(Action onShown)
        {
            m_Wipe.SetActive(false);
            onShown();
        }

        public void ScreenWipeHide(Action onHidden)
        {
            m_Wipe.SetActive(true);
            onHidden();
        }
    }
}
