/*
 * Back button that triggers its stored flow action when pressed; the Hidden state deactivates it.
 * A press does nothing while no FlowManager exists.
 */
namespace PocketPonies
{
    public class TopHUDBackButton : UIButton
    {
        public enum eState
        {
            Hidden,
            Back
        }

        private string m_ActionKey;

        private void Awake()
        {
            // Subscribed once in Awake, so each button adds its handler a single time.
            ButtonFiredResponse += OnButtonFired;
        }

        public void SetState(eState state, string actionKey)
        {
            gameObject.SetActive(state != eState.Hidden);
            // The action key is stored even when the button is hidden, so it is ready if the
            // button is shown again.
            m_ActionKey = actionKey;
        }

        private void OnButtonFired()
        {
            if (!FlowManager.IsInstanceNull)
                FlowManager.Instance.TriggerAction(m_ActionKey);
        }
    }
}
