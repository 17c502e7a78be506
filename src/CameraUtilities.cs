/// <summary>
/// Static shortcut that resets the camera through the CameraManager singleton.
/// </summary>
public static class CameraUtilities
{
    public static void ResetCamera()
    {
        CameraManager.Instance.ResetPosition();
    }
}
