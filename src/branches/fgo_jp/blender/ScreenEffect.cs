/*
 * Base component for full-screen effects drawn by an optional foreground camera and an optional
 * background camera. UpdateViewport sets both camera depths. If a UI rectangle is given, it maps
 * the rectangle's world corners to a normalized viewport clamped to 0..1. If none is given, it
 * letterboxes the cameras vertically when the UI root is not fitting height and the root
 * controller is not full screen. OnStartEffect is an empty hook that subclasses override to start
 * their animation.
 */
using UnityEngine;

public class ScreenEffect : MonoBehaviour
{
    [SerializeField] private Camera foregroundCamera;
    [SerializeField] private Camera backgroundCamera;

    public virtual void UpdateCameraDepth(int foregroundCameraDepth, int backgroundCameraDepth)
    {
        if (foregroundCamera != null)
        {
            foregroundCamera.depth = foregroundCameraDepth;
        }

        if (backgroundCamera != null)
        {
            backgroundCamera.depth = backgroundCameraDepth;
        }
    }

    public virtual void UpdateViewportRect(Rect viewportRect)
    {
        if (foregroundCamera != null)
        {
            foregroundCamera.rect = viewportRect;
        }

        if (backgroundCamera != null)
        {
            backgroundCamera.rect = viewportRect;
        }
    }

    public void UpdateViewport(int foregroundCameraDepth, int backgroundCameraDepth, UIRect viewport = null)
    {
        UpdateCameraDepth(foregroundCameraDepth, backgroundCameraDepth);

        if (viewport != null)
        {
            var worldCorners = viewport.worldCorners;
            var worldLeftBotoom = worldCorners[0];
            var worldRightTop = worldCorners[2];

            var manualUIRoot = AppApplication.AppUIRoot;
            var manualUIRootSize = manualUIRoot.transform.TransformVector(manualUIRoot.manualWidth, manualUIRoot.activeHeight, 0);

            // Dividing by the UI root's world size and adding 0.5 turns a world coordinate
            // measured from the root's centre into a 0..1 fraction. For example, x = −0.25 with a
            // width of 1 gives 0.25.
            var leftBoom = new Vector2(Mathf.Max(0f, worldLeftBotoom.x / manualUIRootSize.x + 0.5f),
                                        Mathf.Max(0f, worldLeftBotoom.y / manualUIRootSize.y + 0.5f));
            var rightTop = new Vector2(Mathf.Min(1f, worldRightTop.x / manualUIRootSize.x + 0.5f),
                                        Mathf.Min(1f, worldRightTop.y / manualUIRootSize.y + 0.5f));

            UpdateViewportRect(new Rect(leftBoom, rightTop - leftBoom));
        }
        else if (!AppApplication.AppUIRoot.fitHeight && !AppApplication.RootController.IsFullScreen)
        {
            // For example, manualHeight 640 and activeHeight 800 give a ratio of 0.8: a rect
            // starting at y = 0.1 with height 0.8.
            var ratio = (float)AppApplication.AppUIRoot.manualHeight / AppApplication.AppUIRoot.activeHeight;
            UpdateViewportRect(new Rect(0, (1 - ratio) / 2, 1f, ratio));
        }
    }

    public virtual void OnStartEffect(bool prewarm) { }
}
