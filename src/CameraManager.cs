/*
 * Single camera rig that ResetPosition puts back at its serialized home position.
 */
using UnityEngine;

public class CameraManager : SingletonComponent<CameraManager>
{
    [SerializeField] private Vector3 m_HomePosition;

    public void ResetPosition()
    {
        transform.position = m_HomePosition;
    }
}
