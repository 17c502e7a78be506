/*
 * Holds a color and a sprite name next to a serialized mesh renderer; SwitchSprite records the new
 * name and does nothing to the renderer.
 */
using UnityEngine;

public class BudgeSprite : MonoBehaviour
{
    [SerializeField] private MeshRenderer m_MeshRenderer;

    public MeshRenderer MeshRenderer => m_MeshRenderer;
    public Color color { get; set; }
    public string SpriteName { get; private set; }

    public void SwitchSprite(string spriteName)
    {
        SpriteName = spriteName;
    }
}
