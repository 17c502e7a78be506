/*
 * Base for screens run by the flow manager. Start reports the view to the manager, OpenView and
 * CloseView run overridable sequences, and the default closing sequence hands the stored close
 * parameters back to the manager. Subclasses that animate can override the sequences and call
 * OnViewOpened or OnViewClosed when they finish.
 */
using System.Collections.Generic;
using UnityEngine;

public class View : MonoBehaviour
{
    protected Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
    private Dictionary<string, object> m_CloseParameters;

    protected virtual void Start()
    {
        if (!FlowManager.IsInstanceNull)
            FlowManager.Instance.OnViewStarted(this);
    }

    protected virtual void OnDestroy()
    {
    }

    public virtual void OnViewLoaded(Dictionary<string, object> parameters)
    {
        m_Parameters = parameters;
    }

    public void OpenView(Dictionary<string, object> parameters)
    {
        StartOpeningSequence();
    }

    public virtual void CloseView(Dictionary<string, object> parameters)
    {
        // Stored before the sequence starts because OnViewClosed reads it, possibly after an
        // animated delay.
        m_CloseParameters = parameters;
        StartClosingSequence();
    }

    protected virtual void StartOpeningSequence()
    {
        OnViewOpened();
    }

    protected virtual void StartClosingSequence()
    {
        OnViewClosed();
    }

    protected virtual void OnViewOpened()
    {
    }

    protected virtual void OnViewClosed()
    {
        if (!FlowManager.IsInstanceNull)
            FlowManager.Instance.OnViewClosed(m_CloseParameters);
    }
}
