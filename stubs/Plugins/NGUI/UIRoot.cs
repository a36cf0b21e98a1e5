// Stand-in for NGUI's UIRoot (NGUI plug-in): the top of the UI; fixes the virtual screen height and scales itself.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling
    {
        Flexible,
        Constrained,
        ConstrainedOnMobiles,
    }

    // Constrained to a portrait design size of 640 x 1136 unless the scene sets otherwise.
    public Scaling scalingStyle = Scaling.Constrained;
    public int manualWidth = 640;
    public int manualHeight = 1136;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
    public bool fitWidth = false;
    public bool fitHeight = true;

    // Height of the virtual screen in UI units.
    public int activeHeight
    {
        get
        {
            if (scalingStyle == Scaling.Flexible)
            {
                int h = Screen.height;
                if (h < minimumHeight) return minimumHeight;
                if (h > maximumHeight) return maximumHeight;
                return h;
            }
            float aspect = ScreenAspect();
            float manualAspect = manualHeight > 0 ? manualWidth / (float)manualHeight : aspect;
            if (fitWidth && fitHeight)
            {
                return aspect > manualAspect ? manualHeight : Mathf.RoundToInt(manualWidth / aspect);
            }
            if (fitWidth) return Mathf.RoundToInt(manualWidth / aspect);
            return manualHeight;
        }
    }

    protected virtual void Start()
    {
        UpdateScale();
    }

    protected virtual void Update()
    {
        UpdateScale();
    }

    public void UpdateScale()
    {
        int h = activeHeight;
        if (h <= 0) return;
        float s = 2f / h;
        Vector3 ls = transform.localScale;
        if (ls.x != s || ls.y != s || ls.z != s) transform.localScale = new Vector3(s, s, s);
    }

    // Size of the screen in UI units for something under a root (the screen in pixels if there is none).
    internal static Vector2 GetScreenSizeInUnits(Transform t)
    {
        UIRoot root = null;
        for (Transform p = t; p != null && root == null; p = p.parent) root = p.GetComponent<UIRoot>();
        if (root == null) return new Vector2(Screen.width, Screen.height);
        float h = root.activeHeight;
        return new Vector2(h * ScreenAspect(), h);
    }

    private static float ScreenAspect()
    {
        int h = Screen.height;
        return h > 0 ? Screen.width / (float)h : 1f;
    }
}
