/*
 * Hides the bottom HUD at once by deactivating it, then calls onHidden when one is given.
 */
using System;

namespace PocketPonies
{
    public class BottomHUDController : SingletonComponent<BottomHUDController>
    {
        public void Hide(bool animate, Action onHidden)
        {
            gameObject.SetActive(false);
            onHidden?.Invoke();
        }
    }
}
