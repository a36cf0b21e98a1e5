/*
 * Resizes the attached UIWidget so it covers the whole screen without changing its aspect ratio.
 * Initialize records the widget's original size and sizes it once. After that, Update calls Expand
 * again whenever Screen.width or Screen.height changes. Expand works in the UIRoot's virtual units
 * and never shrinks the widget below its original size.
 */
using UnityEngine;

/// <summary>
/// 背景などのウィジェットを画面全体に広げる
/// FitType に合わせて画面の高さ(または幅)いっぱいに、縦横比を保ったまま拡大する
/// </summary>
public class FullScreenExpander : MonoBehaviour
{
    public enum FitType
    {
        Height,
        Width,
    }

    private FitType fitType = FitType.Height;
    /// <summary>
    /// Captured from the widget on the first Initialize only. Later calls that only change fitType
    /// keep the original size as the base.
    /// </summary>
    private int baseWidth;
    private int baseHeight;
    private bool isInitialized;
    /// <summary>
    /// The screen size at the last Expand, used by Update to detect resolution or orientation
    /// changes.
    /// </summary>
    private int lastScreenWidth;
    private int lastScreenHeight;

    public void Initialize(FitType fitType)
    {
        this.fitType = fitType;

        var widget = GetComponent<UIWidget>();
        if (widget != null && !isInitialized)
        {
            baseWidth = widget.width;
            baseHeight = widget.height;
        }
        isInitialized = true;
        Expand();
    }

    private void Update()
    {
        // Nothing resizes until Initialize has been called.
        if (isInitialized && (lastScreenWidth != Screen.width || lastScreenHeight != Screen.height))
        {
            Expand();
        }
    }

    private void Expand()
    {
        lastScreenWidth = Screen.width;
        lastScreenHeight = Screen.height;

        var widget = GetComponent<UIWidget>();
        // Without a widget or a positive base size, only the screen size is recorded. This also
        // keeps aspect from dividing by zero.
        if (widget == null || baseWidth <= 0 || baseHeight <= 0)
        {
            return;
        }

        float screenHeight = ScreenHeight();
        // Converts the screen width into virtual units. For example, activeHeight 1136 on a
        // 1080x1920 screen gives 1136*1080/1920 ≈ 639.
        float screenWidth = Screen.height > 0 ? screenHeight * Screen.width / Screen.height : screenHeight;
        float aspect = (float)baseWidth / baseHeight;

        float height;
        float width;
        if (fitType == FitType.Height)
        {
            // Example with a 1000x500 base (aspect 2), screenHeight 1136 and screenWidth 639.
            // Height = max(1136, 500) = 1136 and width = 2272. That is at least 639, so the result
            // is 2272x1136.
            height = Mathf.Max(screenHeight, baseHeight);
            width = height * aspect;
            if (width < screenWidth)
            {
                // 横が足りない場合は幅に合わせて覆う
                width = screenWidth;
                height = width / aspect;
            }
        }
        else
        {
            // Same example with Width fit: width = max(639, 1000) = 1000 and height = 500. That is
            // under 1136, so height becomes 1136 and width 2272.
            width = Mathf.Max(screenWidth, baseWidth);
            height = width / aspect;
            if (height < screenHeight)
            {
                height = screenHeight;
                width = height * aspect;
            }
        }
        // Rounding up avoids leaving a one-pixel gap at an edge.
        widget.SetDimensions(Mathf.CeilToInt(width), Mathf.CeilToInt(height));
    }

    // UIRootの仮想解像度での画面の高さ
    private float ScreenHeight()
    {
        // Walks up to the nearest UIRoot. If no ancestor has one, it falls back to the real pixel
        // height.
        for (var current = transform; current != null; current = current.parent)
        {
            var root = current.GetComponent<UIRoot>();
            if (root != null)
            {
                return root.activeHeight;
            }
        }
        return Screen.height;
    }
}
