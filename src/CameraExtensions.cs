using UnityEngine;

public static class CameraExtensions
{
    /// <summary>
    /// True when the camera is enabled and its viewport overlaps the screen.
    /// </summary>
    public static bool IsOnScreen(this Camera camera)
    {
        Rect r = camera.rect;
        return camera.enabled && r.xMax > 0f && r.xMin < 1f && r.yMax > 0f && r.yMin < 1f;
    }
}
