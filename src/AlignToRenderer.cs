/*
 * Moves this object onto the world position of the serialized renderer's transform whenever
 * Realign is called.
 */
using UnityEngine;

public class AlignToRenderer : MonoBehaviour
{
    [SerializeField] private MeshRenderer m_Renderer;

    public void Realign()
    {
        transform.position = m_Renderer.transform.position;
    }
}
