/*
 * Forwards text and color changes to a serialized TextMesh.
 */
using UnityEngine;

public class BoundedText : MonoBehaviour
{
    [SerializeField] private TextMesh m_Text;

    public void UpdateText(string text)
    {
        m_Text.text = text;
    }

    public void SetTextColor(Color color)
    {
        m_Text.color = color;
    }
}
