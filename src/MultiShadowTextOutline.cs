/*
 * Forwards text to a single serialized TextMesh.
 */
using UnityEngine;

public class MultiShadowTextOutline : MonoBehaviour
{
    [SerializeField] private TextMesh m_Text;

    public void UpdateText(string text)
    {
        m_Text.text = text;
    }
}
