/*
 * Shows a progress fraction both as a bar and as a whole-number percent label.
 */
using UnityEngine;

/// <summary>
/// アセットのダウンロードなどの進み具合を表示する
/// </summary>
public class ProgressView : UILayerView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Common/ProgressView"); }
    }

    [SerializeField]
    private UIProgressBar progressBar;

    [SerializeField]
    private UILabel percentLabel;

    /// <summary>
    /// 進み具合(0〜1)を表示する
    /// </summary>
    public void UpdateValue(float value)
    {
        // Out-of-range input is clamped first. For example, 1.2 shows as full and 100%, and -0.1
        // as empty and 0%.
        value = Mathf.Clamp01(value);
        if (progressBar != null)
        {
            progressBar.value = value;
        }
        if (percentLabel != null)
        {
            // The percent is floored, not rounded, so 0.999 reads 99% until the value reaches
            // exactly 1.
            percentLabel.text = string.Format("{0}%", Mathf.FloorToInt(value * 100.0f));
        }
    }
}
