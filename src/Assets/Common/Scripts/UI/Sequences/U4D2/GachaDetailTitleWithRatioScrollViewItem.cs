/*
 * List item that sets a title label and a rate label, each through UIUtil.TrySetText.
 */
using GameKit;
using UnityEngine;

public class GachaDetailTitleWithRatioScrollViewItem : MonoBehaviour
{
    [SerializeField] private UILabel titleLabel;
    [SerializeField] private UILabel ratioLabel;

    public void Initialize(string title, string ratio)
    {
        UIUtil.TrySetText(titleLabel, title);
        UIUtil.TrySetText(ratioLabel, ratio);
    }
}
